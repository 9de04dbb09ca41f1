/*
 * Toggles game-wide muting from a clickable object. Start hides the check mark and the hover
 * overlay and remembers an enabled AudioListener. Each click flips muteOn, writes it to
 * GameController.muted and AudioListener.pause, and passes it to every GUIObject found.
 * UpdateCheck then shows the check mark only while muted.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MuteButton : MonoBehaviour
{
	public GameObject checkBox;
	public GameObject hoverObject;
	public bool muteOn;
	private AudioListener audioListener;
	
	public virtual void Start()
	{
		checkBox.active = false;
		hoverObject.active = false;
		// FindObjectsOfType returns only active objects.
		AudioListener[] listeners = UnityEngine.Object.FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
		foreach (AudioListener l in listeners)
		{
			// If several listeners are enabled, the last one found is kept.
			if (l.enabled) audioListener =  l;
		}
	}
	
	public virtual void OnMouseEnter()
	{
		hoverObject.active = true;
		GUIController.Controller.mouseCursor.EnterButton();
	}
	
	public virtual void OnMouseExit()
	{
		hoverObject.active = false;
		GUIController.Controller.mouseCursor.ExitButton();
	}
	
	public virtual void OnMouseDown()
	{
		muteOn = !muteOn;
		GameController.muted = muteOn;
		// AudioListener.pause is static, so this pauses audio for the whole scene.
		AudioListener.pause = muteOn;
		GUIObject[] guiObjects = UnityEngine.Object.FindObjectsOfType(typeof(GUIObject)) as GUIObject[];
		foreach (GUIObject o in guiObjects)
		{
			o.SetMute(muteOn);
		}
		UpdateCheck();
	}
	
	public virtual void UpdateCheck()
	{
		if (muteOn)
		{
			checkBox.active = true;
		}
		else
		{
			checkBox.active = false;
		}
	}
	
	public virtual void Main()
	{
	}
}
