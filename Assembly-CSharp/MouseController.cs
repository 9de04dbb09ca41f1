/*
 * Holds three cursor textures and hover callbacks; only OnHighlightEnter does anything, logging
 * the object's name.
 */
using UnityEngine;

public class MouseController : MonoBehaviour
{
	
	public Texture2D pickupIcon;
	public Texture2D talkIcon;
	
	public Texture2D moveIcon;
	
	public virtual void ChangeMouse()
	{
	}
		
	public virtual void OnHighlightEnter()
	{
		Debug.LogWarning("highlight recievend " + name);
	}	
	public virtual void OnHighlightExit()
	{
	}
}
