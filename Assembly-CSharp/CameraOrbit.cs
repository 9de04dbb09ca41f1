/*
 * Orbits the camera around orbitTarget each LateUpdate. Left-mouse drags change the target angles
 * in regularRotation, and the applied angles in wantedRotation ease toward them; after
 * autoRotateDelay seconds without a press, yaw turns at orbitSpeed degrees per second and pitch
 * eases back to level. The scroll wheel sets the desired distance in userInput.z, clamped to the
 * zoom range, and distance eases toward it. The camera sits at (horizontalPosition,
 * verticalPosition, -distance) rotated by the applied angles around the target.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("SelraRen/Camera/Camera Orbit")]
public class CameraOrbit : MonoBehaviour
{
	public GameObject orbitTarget;
	public float horizontalPosition;
	public float verticalPosition;
	public float orbitSpeed;
	public float zoomSpeed;
	public float inputSpeed;
	public float minVerticalRotation;
	public float maxVerticalRotation;
	public float autoRotateDelay;
	public float distance;
	private float xVal;
	private float yVal;
	private float zVal;
	private float minZoom;
	private float maxZoom;
	private Vector3 userInput;
	private bool mouseDown = false;
	private float mouseUpCounter = 0f;
	private Vector3 regularRotation;
	private Vector3 wantedRotation;
	private Vector3 finalRotation;
	private Vector3 newPos;
	private float timeCounter;
	private bool suspendZoom = false;
	
	public CameraOrbit (  ){
		orbitSpeed = 10;
		zoomSpeed = 10;
		inputSpeed = 3f;
		minVerticalRotation = -20f;
		maxVerticalRotation = 50f;
		autoRotateDelay = 2f;
		distance = 100;
		minZoom = 2;
		maxZoom = 10;
		xVal = 1000;
		yVal = 500;
		zVal = 1000;
    }
	
	public virtual void Start (){
		// Seeds the desired distance from the inspector value; with the defaults, 100 is clamped
		// to 10 on the first frame unless zoom is suspended.
		userInput.z = distance;
	}
	
	public virtual void setOrbitTargt ( GameObject g ){
		orbitTarget = g;
	}
	
	public virtual void LateUpdate (){
		if (Input.GetKeyDown(KeyCode.Mouse0)){
			mouseDown = true;
		}
		if (Input.GetKeyUp(KeyCode.Mouse0)){
			mouseDown = false;
		}
		if (!(suspendZoom)){
			userInput.z = userInput.z - Input.GetAxis("Mouse ScrollWheel") * zoomSpeed;
			userInput.z = Mathf.Clamp(userInput.z, minZoom, maxZoom);
		}
		// A missing target keeps the last zoom speed.
		if (orbitTarget)
			zoomSpeed = Vector3.Distance(orbitTarget.transform.position, transform.position);
		// zoomSpeed was just set to the distance to the target, so at 10 units and 0.02-second
		// frames each step covers 0.4 of the gap; Lerp clamps factors above 1, which snaps.
		distance = Mathf.Lerp(distance, userInput.z, Time.deltaTime * zoomSpeed * 2);
		if (!(mouseDown)){
			mouseUpCounter = mouseUpCounter + Time.deltaTime;
		}
		if (orbitTarget){
			if (mouseDown){
				mouseUpCounter = 0;
				userInput.x = Input.GetAxis("Mouse X");
				userInput.y = Input.GetAxis("Mouse Y");
				// A Mouse X of 2 with inputSpeed 3 adds 6 degrees of yaw; moving the mouse up
				// lowers the pitch.
				regularRotation.y = regularRotation.y + userInput.x * inputSpeed;
				regularRotation.x = regularRotation.x - userInput.y * inputSpeed;
			}
			else {
				userInput.x = 0;
				userInput.y = 0;
				if (mouseUpCounter > autoRotateDelay){
					regularRotation.y = regularRotation.y + Time.deltaTime * orbitSpeed;
					regularRotation.x = Mathf.SmoothStep(regularRotation.x, 0, Time.deltaTime * 3);
				}
			}
			wantedRotation.x = Mathf.Lerp(wantedRotation.x, regularRotation.x, 2 * Time.deltaTime);
			wantedRotation.y = Mathf.Lerp(wantedRotation.y, regularRotation.y, 2 * Time.deltaTime);
			wantedRotation.z = 0;
			// The pitch clamp comes after the lerp above, so it limits the angle being eased
			// toward from the next frame.
			regularRotation.x = Mathf.Clamp(regularRotation.x, minVerticalRotation, maxVerticalRotation);
			transform.rotation = Quaternion.Euler(wantedRotation);
			transform.position = transform.rotation * new Vector3(horizontalPosition, verticalPosition, -distance) + orbitTarget.transform.position;
		}
	}
	
	/// <summary>
	/// Returns the desired distance, not the smoothed one in use.
	/// </summary>
	public virtual float GetDistance (){
		return userInput.z;
	}
	
	public virtual void SetDistance ( float d ){
		userInput.z = d;
	}
	
	public virtual void SetSuspendZoom ( bool v ){
		suspendZoom = v;
	}
	
	public virtual void SetZooms ( float min, float max ){
		minZoom = min;
		maxZoom = max;
	}
	
	public virtual bool GetMouseDown (){
		return mouseDown;
	}
	
	public virtual void ResumeOrbit (){
		// The auto-rotate delay counts as already waited.
		mouseUpCounter = autoRotateDelay;
	}
	
	public virtual void Main ()
	{
	}
}
