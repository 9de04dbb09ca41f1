using UnityEngine;
using System;

[Serializable]
public class FullscreenButton : MonoBehaviour {
	public bool fullScreenState = false;	
	public GameObject checkBox, hoverObject;
	
	public virtual void Start () {
		checkBox.active = false;
		hoverObject.active = false;
	}
	
	public virtual void OnMouseEnter() {
		hoverObject.active = true;
		GUIController.Controller.mouseCursor.EnterButton();
	}
	
	public virtual void OnMouseExit() {
		hoverObject.active = false;
		GUIController.Controller.mouseCursor.ExitButton();
	}
	
	public virtual void OnMouseDown() {
		fullScreenState = !fullScreenState;
		// Flips the local flag, not Screen.fullScreen. If the screen mode changes elsewhere, the
		// two can disagree.
		Screen.fullScreen = fullScreenState;
		UpdateCheck();
	}
	
	public virtual void UpdateCheck() {
		if(fullScreenState) checkBox.active = true;
		else checkBox.active = false;		
	}
}
