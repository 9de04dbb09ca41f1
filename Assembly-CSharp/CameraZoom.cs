/*
 * Zooms the camera by field of view: scrolling moves a target value, clamped to 20 to 180 degrees,
 * and each frame the camera's field of view moves toward it through MathS.Lerp.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("SelraRen/Camera/Camera Zoom")]
public class CameraZoom : MonoBehaviour
{
	public float fov;
	public float userZoomValue;
	public float zoomSpeed;
	public int zoomFactor;
	private bool suspendZoom = false;
	private float minZoom;
	private float maxZoom;
	
	public CameraZoom (  ){
		fov = 50;
		zoomSpeed = 10;
		zoomFactor = 10;
		minZoom = 20;
		maxZoom = 180;
	}
	
	public virtual void Awake (){
		fov = GetComponent<Camera>().fieldOfView;
		userZoomValue = fov;
	}
	
	public void Update (){
		if (!(suspendZoom)){
			// A positive scroll of 0.1 with zoomFactor 10 lowers the target by 1 degree, which
			// zooms in.
			userZoomValue -= Input.GetAxis("Mouse ScrollWheel") * zoomFactor;
			userZoomValue = Mathf.Clamp(userZoomValue, minZoom, maxZoom);
			GetComponent<Camera>().fieldOfView = MathS.Lerp(GetComponent<Camera>().fieldOfView, userZoomValue, Time.deltaTime * zoomSpeed);
		}
	}
	
	public void Main ()
	{
	}
}
