/*
 * Forwards hover events to the mouse cursor, and a click to the camera's SkipTrack.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour {

	public void OnMouseEnter () {
		GUIController.Controller.mouseCursor.EnterButton();
	}
	
	public void OnMouseExit () {
		GUIController.Controller.mouseCursor.ExitButton();
	}
	
	public void OnMouseDown() {
		CameraController.Controller.SkipTrack();
	}
}
