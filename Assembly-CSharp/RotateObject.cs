/*
 * Rotates the object around one chosen axis. Horizontal mouse movement drives the target angle,
 * and the transform eases toward that target each physics step.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	
	public eAxis rotAxis;
	public float autoRotateSpeed = 0.5f;

	public float inputMultiplier = 2f;
	
	bool lockMouse;
	float driftAngle;
	
	public bool isResponsive = true;

	Vector3 currentRot;
	
	// Use this for initialization
	public void Awake () {

		// Only set here, so the mouse-driven branch is the one FixedUpdate takes.
		lockMouse = true;
		currentRot = transform.localEulerAngles;
		
	}
 
	public void FixedUpdate () {
		
		if(lockMouse) {
			if(rotAxis == eAxis.X)
		        currentRot.x -= Input.GetAxisRaw ("Mouse X") * inputMultiplier;
			if(rotAxis == eAxis.Y)
		        currentRot.y -= Input.GetAxisRaw ("Mouse X") * inputMultiplier;
			if(rotAxis == eAxis.Z)
		        currentRot.z -= Input.GetAxisRaw ("Mouse X") * inputMultiplier;
		}
		else {
			if(rotAxis == eAxis.X)
		        currentRot.x += autoRotateSpeed;
			if(rotAxis == eAxis.Y)
		        currentRot.y += autoRotateSpeed;
			if(rotAxis == eAxis.Z)
		        currentRot.z += autoRotateSpeed;
		}
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s each step covers 4%
        // of the remaining rotation.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(currentRot), 2.0f * Time.deltaTime);
	}
}
