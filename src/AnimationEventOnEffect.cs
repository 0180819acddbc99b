/*
 * Gives animation events an OnEffect target that takes a skill ID and does nothing with it.
 */
using UnityEngine;

public class AnimationEventOnEffect : MonoBehaviour
{
	void OnEffect(int SkillID)
	{
	}
}
