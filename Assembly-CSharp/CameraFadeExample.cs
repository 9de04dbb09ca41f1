/*
 * Any key press fades from c1 to c2 over two seconds through the CameraFade on this object,
 * fetched on first use, and prints a message when done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class CameraFadeExample : MonoBehaviour
{
	public Camera c1;
	public Camera c2;
	public CameraFade cameraFade;
		
	public virtual void Update ()
	{
		if (Input.anyKeyDown && !(cameraFade && cameraFade.inTransition)){
			// A key press starts a new fade unless one is already running.
			StartCoroutine(CrossFade());
		}
	}
	
	public virtual IEnumerator CrossFade (){
		if (!cameraFade){
			cameraFade = ((CameraFade) GetComponent(typeof(CameraFade)));
		}
		// Started on cameraFade, so the fade coroutine belongs to that component.
		yield return cameraFade.StartCoroutine(cameraFade.DoCrossFade(c1, c2, 2));
		MonoBehaviour.print("yo done");
	}
	
	public virtual void Main ()
	{
	}
}
