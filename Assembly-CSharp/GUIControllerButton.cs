/*
 * Passes hover to the cursor's button state and, on click, sends buttonMessage to the GUI
 * controller as a method name.
 */
using UnityEngine;



public class GUIControllerButton : MonoBehaviour 
{
	public string buttonMessage;
	
	public virtual void OnMouseEnter()
	{
		GUIController.Controller.mouseCursor.EnterButton();
	}
	
	public virtual void OnMouseExit()
	{
		GUIController.Controller.mouseCursor.ExitButton();
	}
	
	public virtual void OnMouseUp()
	{
		GUIController.Controller.SendMessage(buttonMessage);
	}
}
