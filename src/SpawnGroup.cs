/*
 * Describes one spawn group: a link to the next group, a hero position, camera fields, and the
 * length of its animation clip named Name.
 */
using LuaInterface;
using UnityEngine;

public class SpawnGroup : MonoBehaviour
{
	public bool Iffollow = true;

	public SpawnGroup Next;

	public Animation Anim;

	public string Name;

	public Transform HeroPosition;

	public float camerax;

	public float cameray;

	public float cameraz;

	public float rotationx;

	public float rotationy;

	public float rotationz;

	public float GetAnimLength()
	{
		if (null == Anim || Anim.GetClipCount() == 0)
		{
			return 0f;
		}
		// Returns 0 when no clip has that name.
		return (!Anim.GetClip(Name)) ? 0f : Anim.GetClip(Name).length;
	}
}
