using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks a group of objects by id, each with a weight, and keeps Center at their weighted centre,
/// worked out again on every LateUpdate (MainGame calls it each frame). Objects destroyed since
/// they were added are dropped. With nothing (or no weight) left, Center keeps its last value.
/// </summary>
public class CalcCenter
{
	private class Member
	{
		public Transform Trans;

		public int Weight;
	}

	private static Dictionary<int, Member> m_members = new Dictionary<int, Member>();

	public static Vector3 Center;

	/// <summary>
	/// An id that is already tracked gets the new object and weight.
	/// </summary>
	public static void Add(int id, Transform trans, int weight)
	{
		Member member = new Member();
		member.Trans = trans;
		member.Weight = weight;
		m_members[id] = member;
	}

	public static void WeightUpdate(int id, int weight)
	{
		Member member;
		if (m_members.TryGetValue(id, out member))
		{
			member.Weight = weight;
		}
	}

	public static void Remove(int id)
	{
		m_members.Remove(id);
	}

	/// <summary>
	/// The distance between two tracked objects, or 0 when either is not tracked.
	/// </summary>
	public static float Distance(int id1, int id2)
	{
		Member first;
		Member second;
		if (!m_members.TryGetValue(id1, out first) || !m_members.TryGetValue(id2, out second) || null == first.Trans || null == second.Trans)
		{
			return 0f;
		}
		return Vector3.Distance(first.Trans.position, second.Trans.position);
	}

	public static void Clear()
	{
		m_members.Clear();
	}

	public static void LateUpdate()
	{
		Vector3 sum = Vector3.zero;
		int totalWeight = 0;
		List<int> gone = null;
		foreach (KeyValuePair<int, Member> pair in m_members)
		{
			if (null == pair.Value.Trans)
			{
				if (gone == null)
				{
					gone = new List<int>();
				}
				gone.Add(pair.Key);
				continue;
			}
			sum += pair.Value.Trans.position * pair.Value.Weight;
			totalWeight += pair.Value.Weight;
		}
		if (gone != null)
		{
			foreach (int id in gone)
			{
				m_members.Remove(id);
			}
		}
		if (totalWeight > 0)
		{
			Center = sum / totalWeight;
		}
	}
}
