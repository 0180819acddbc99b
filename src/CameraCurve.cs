/*
 * Asset holding camera rotation and distance curves, a target rotation and distance, and a
 * duration defaulting to 1.
 */
using UnityEngine;

public class CameraCurve : ScriptableObject
{
	[SerializeField]
	public AnimationCurve CurveRotate;

	public float DistanceTo;

	public AnimationCurve CurveDistance;

	[SerializeField]
	public Vector3 RotateTo = Vector3.zero;

	[SerializeField]
	public float Duration = 1f;

	private void Test()
	{
	}
}
