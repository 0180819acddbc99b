/*
 * Holds the first SpawnGroup, a hero position and a camera curve.
 */
using UnityEngine;

public class SpawnPrefab : MonoBehaviour
{
	public SpawnGroup Start;

	public Transform HeroPosition;

	public CameraCurve Curve;
}
