/*
 * Keeps this object under Target's x and z each frame, at its own height.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	public GameObject Target;

	private void Update()
	{
		if (null != Target)
		{
			Vector3 position = Target.transform.position;
			position.y = base.transform.position.y;
			base.transform.position = position;
		}
	}
}
