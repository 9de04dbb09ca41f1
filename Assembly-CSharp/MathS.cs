using UnityEngine;

/// <summary>
/// Interpolation helpers; t is not clamped.
/// </summary>
public class MathS
{
	public static float Lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public static Vector3 Vector3Lerp(Vector3 from, Vector3 to, float t)
	{
		return from + (to - from) * t;
	}
}
