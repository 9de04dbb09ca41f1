/*
 * Arrow button drawn through the meta GUI camera. A confirmed click broadcasts OnNavButtonDown
 * together with this button through MessageController. Hovering shows an arrow action label, and
 * OnScreen and OffScreen run the matching coroutines on onScreenGUIObject.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NavButton : MonoBehaviour
{
	public Mesh hoverMesh;
	public GUIObject onScreenGUIObject;
	public GUIObject hoverGUIObject;
	private Mesh defaultMesh;
	
	public virtual void Awake()
	{
		defaultMesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
	}
	
	public virtual void OnMouseUp()
	{
		// OnMouseUp fires on the collider that received the press even if the cursor has moved
		// away. The send is therefore gated on CSUtil.ColliderMouseCheck, with a range of 100 and
		// the meta GUI camera.
		if (CSUtil.ColliderMouseCheck(collider, 100, GUIController.Controller.metaGUIView.camera))
		{
			MessageController.Controller.Send(EventListener.OnNavButtonDown, this);
		}
	}
	
	public virtual void OnMouseEnter()
	{
		GUIController.Controller.ShowActionLabel(gameObject, ActionItem.arrow, string.Empty);
	}
	
	public virtual void OnMouseExit()
	{
		GUIController.Controller.HideActionLabel();
	}
	
	public virtual void OnScreen()
	{
		// Starting the coroutine on onScreenGUIObject ties it to that object's lifetime, not this
		// button's.
		onScreenGUIObject.StartCoroutine_Auto(onScreenGUIObject.OnScreen());
	}
	
	public virtual void OffScreen()
	{
		onScreenGUIObject.StartCoroutine_Auto(onScreenGUIObject.OffScreen());
	}
	
	
	
	public virtual void Main()
	{
	}
}
