/*
 * Shows a hover label for objects of four action types and hides it when the mouse leaves; Start
 * and OnMouseDown are empty.
 */
using UnityEngine;

public class HighlightObject : MonoBehaviour 
{
	
	public ActionItem itemType;
	
	public virtual void Start()
	{
	}
	
	public virtual void OnMouseEnter()
	{
		// Objects at y ≤ -10 skip the collider mouse check, while higher objects must pass it; an
		// object at y = -12 goes straight to the label.
		if(!(transform.position.y <= -10))
		if(!CSUtil.ColliderMouseCheck(collider, GameController.Controller.maxInteractionDistance, GameController.PlayerCamera))
			return;
		
		// Collectables also need the player within reach; the other three types show the label
		// without that check, and any other type shows nothing.
		if(itemType == ActionItem.collectable)
		{
			if(!GameController.Controller.WithinReach(transform))
				return;
			
			GUIController.Controller.ShowActionLabel(gameObject, itemType, gameObject.name);
		}
		else if(itemType == ActionItem.inventory)
			GUIController.Controller.ShowActionLabel(gameObject, itemType, gameObject.name);
		else if(itemType == ActionItem.character)
			GUIController.Controller.ShowActionLabel(gameObject, itemType, gameObject.name);
		else if(itemType == ActionItem.artifact)
			GUIController.Controller.ShowActionLabel(gameObject, itemType, gameObject.name);
	}
	
	
	public virtual void OnMouseExit()
	{
		GUIController.Controller.HideActionLabel();
	}
	
	public virtual void OnMouseDown()
	{
	}
}
