/*
 * Clicking this object opens the artifacts section of the shared GUI controller's journal view.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class ArtifactButton : MonoBehaviour
{
	public ArtifactButton()
	{
	}

	/// <summary>
	/// Unity calls this when the mouse is pressed over this object's collider.
	/// </summary>
	public virtual void OnMouseDown()
	{
		GUIController.Controller.journalView.ShowArtifacts();
	}

	public virtual void Main()
	{
	}

}
