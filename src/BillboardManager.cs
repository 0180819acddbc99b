/*
 * Keeps every Billboard in one static list and shows or hides them together. On each late update
 * it moves the enabled ones, then destroys and removes the disabled ones.
 */
using System.Collections.Generic;

public class BillboardManager
{
	public static List<Billboard> m_list = new List<Billboard>();

	public static void HideAll()
	{
		foreach (Billboard billboard in m_list)
		{
			// A billboard whose prefab failed to load has no Board.
			if (null != billboard.Board)
			{
				billboard.Board.SetActive(false);
			}
		}
	}

	public static void ShowAll()
	{
		foreach (Billboard billboard in m_list)
		{
			if (null != billboard.Board)
			{
				billboard.Board.SetActive(true);
			}
		}
	}

	public static Billboard Create(UnityEngine.Object root, string prefabName, bool random = true)
	{
		Billboard billboard = new Billboard();
		// If the prefab fails to load, the billboard is still listed but disabled, and it is
		// dropped on the next OnLateUpdate.
		billboard.Init(root as UnityEngine.GameObject, UnityEngine.Camera.main, prefabName, random);
		m_list.Add(billboard);
		return billboard;
	}

	public static void Clear()
	{
		foreach (Billboard billboard in m_list)
		{
			billboard.Destroy();
		}
		m_list.Clear();
	}

	public static void OnLateUpdate()
	{
		foreach (Billboard billboard in m_list)
		{
			if (billboard.IsEnable)
			{
				billboard.OnUpdate();
			}
			else
			{
				billboard.Destroy();
			}
		}
		// Destroy sets IsEnable to false, so every billboard destroyed above is removed here.
		m_list.RemoveAll((Billboard item) => !item.IsEnable);
	}
}
