/*
 * Holds a GUI rectangle and a draw flag that Open sets and Close clears.
 */
using UnityEngine;
using System;

[Serializable]
public class DialogPage : MonoBehaviour {
	public Rect guiPosition;
	public bool drawGUI;
	
	public DialogPage() {
		drawGUI = true;
	}
	
	public virtual void Open() {
		drawGUI = true;
	}
	
	public virtual void Close() {
		drawGUI = false;
	}
}
