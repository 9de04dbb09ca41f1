/*
 * Shows this object's description in the journal view while the cursor is over its collider and
 * hides it on exit. The journal view is cached in Start, so GUIController.Controller must already
 * exist then.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MouseOverText : MonoBehaviour
{
	public string description;
	private JournalView journalView;
	
	public virtual void Start()
	{
		journalView = GUIController.Controller.journalView;
	}
	
	public virtual void OnMouseEnter()
	{
		journalView.ShowCharacterDesc(description);
	}
	
	public virtual void OnMouseExit()
	{
		journalView.HideCharacterDesc();
	}
	
	public virtual void Main()
	{
	}
}
