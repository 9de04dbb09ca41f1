/*
 * Checkbox button for fullscreen mode: hovering shows a highlight and tells the shared mouse
 * cursor, and a click toggles the real screen mode and then redraws the check mark to match.
 */
using UnityEngine;
using System;

[Serializable]
public class FullscreenButton : MonoBehaviour {
	public bool fullScreenState = false;	
	public GameObject checkBox, hoverObject;
	
	public virtual void Start () {
		// Reads the actual screen mode, so the check mark is right at startup whatever the
		// inspector flag held.
		fullScreenState = Screen.fullScreen;
		UpdateCheck();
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
		// Flips the real screen mode, so the flag follows it even if it changed elsewhere.
		fullScreenState = !Screen.fullScreen;
		Screen.fullScreen = fullScreenState;
		UpdateCheck();
	}
	
	public virtual void UpdateCheck() {
		if(fullScreenState) checkBox.active = true;
		else checkBox.active = false;		
	}
}
