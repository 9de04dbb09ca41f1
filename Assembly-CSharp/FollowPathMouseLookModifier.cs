/*
 * Builds a mouse-look rotation offset while the right mouse button is held, scaled by howMuch and
 * frame time, and returns it as Euler angles. FollowPath reads it each frame, clamps it, and
 * writes it back through SetModifierValue; while suspended, mouse input is ignored and the value
 * is set from outside.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("SelraRen/Follow Path Mouselook Modifier")]
public class FollowPathMouseLookModifier : MonoBehaviour
{
	public Vector2 howMuch;
	public float howResponsive;
	public float mouseLookReturnDelay = 2f;
	public float mouseLookReturnSpeed = 2f;

	private bool suspended;
	private float returnPercent;
	private float returnCurveValue;
	private AnimationCurve mouseLookReturnCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
	private bool returning;
	private Vector3 mouseLookModifier;
	private Vector3 referenceModifier;
	private float mouseUpTimer;
	private float returnTimer;
	private float prevMouseUpTimer;
	private bool countMouseUpTimer = true;

	public Vector3 MouseLookFactor()
	{
		returnTimer = 0f;
		// A zero howMuch turns mouse look off and gives no offset.
		if (howMuch == Vector2.zero)
		{
			return Vector3.zero;
		}
		else
		{
			prevMouseUpTimer = mouseUpTimer;
			if (countMouseUpTimer)
				mouseUpTimer += Time.deltaTime;
			if (!suspended && Input.GetKey(KeyCode.Mouse1))
			{
				// Holding the button resets the idle timer and cancels any return to center.
				mouseUpTimer = 0;
				SetReturning(false);
				mouseLookModifier.y += Input.GetAxisRaw("Mouse X") * howMuch.x * Time.deltaTime;
				// Mouse Y is negated so moving the mouse up gives a negative X rotation, pitching
				// the view up.
				mouseLookModifier.x += -Input.GetAxisRaw("Mouse Y") * howMuch.y * Time.deltaTime;
			}
			return mouseLookModifier;
		}
	}

	public Vector3 EaseReturn()
	{
		// With returnTimer 1 and return speed 2 this gives 0.5, which the curve eases before
		// lerping the reference offset toward zero.
		returnPercent = returnTimer / mouseLookReturnSpeed;
		returnCurveValue = mouseLookReturnCurve.Evaluate(returnPercent);
		return MathS.Vector3Lerp(referenceModifier, Vector3.zero, returnCurveValue);
	}

	public void SetReturning(bool v)
	{
		returning = v;
	}

	public void SetPauseTimer(bool val)
	{
		countMouseUpTimer = val;
	}

	public void SetSuspendMouseLook(bool val)
	{
		print("suspend");
		suspended = val;
	}

	public void SetModifierValue(Vector3 val)
	{
		mouseLookModifier = val;
	}
}
