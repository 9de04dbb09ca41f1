/*
 * Cross-fades between two cameras: DoCrossFade renders the incoming camera into a screen-sized
 * texture, and while inTransition is set OnGUI draws that texture over the screen at an alpha
 * taken from curve. When the fade ends the cameras swap depths, the incoming camera renders to the
 * screen again and the texture is freed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("SelraRen/Camera/Camera Fade")]
public class CameraFade : MonoBehaviour
{
	public RenderTexture renderTex;
	public float alpha;
	public bool inTransition;
	public AnimationCurve curve = AnimationCurve.EaseInOut(0,0,1,1);
	
	public virtual void OnGUI ()
	{
		if (inTransition){
			GUI.depth = 2;
			Color col = GUI.color;
			col.a = alpha;
			GUI.color = col;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), renderTex, ScaleMode.ScaleToFit, false);
		}
	}
	
	public virtual IEnumerator DoCrossFade ( Camera fromCam, Camera toCam, float time )
	{
		if (toCam.depth > fromCam.depth){
			Debug.LogWarning("toCam depth is higher than fromcam depth...this will be ugly...");
		}
		renderTex = new RenderTexture(Screen.width,Screen.height,24);
		toCam.gameObject.active = true;
		toCam.targetTexture = renderTex;
		inTransition = true;
		float counter = 0;
		while (counter < time){
			// With time 2 and 1 second elapsed the curve is read at 0.5; the first frame shows
			// curve(0) because the counter grows only after the yield.
			alpha = curve.Evaluate(counter / time);
			yield return null;
			counter += Time.deltaTime;
		}
		SwapCameraDepth(toCam, fromCam);
		toCam.targetTexture = null;
        renderTex.Release();
		Destroy(renderTex);
		inTransition = false;
	}
	
	public virtual void SwapCameraDepth ( Camera cam1, Camera cam2 ){
		float hold;
		hold = cam1.depth;
		cam1.depth = cam2.depth;
		cam2.depth = hold;
	}

	public virtual void Main ()
	{
	}
}
