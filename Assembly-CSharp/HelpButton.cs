/*
 * Button that shows a hover highlight and switches the shared cursor while the mouse is over it,
 * and opens help through the GUI controller on mouse release.
 */
using UnityEngine;
using System;

[Serializable]
public class HelpButton : MonoBehaviour {
	public GameObject hoverObject;
	
	public virtual void Start () {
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
	
	public virtual void OnMouseUp() {
		GUIController.Controller.OpenHelp();
	}
}
