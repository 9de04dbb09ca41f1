/*
 * Keeps a decoy set of chocolates in the scene whose click makes the Father character block the
 * player with a warning, until ReplaceChocolates hides the decoy and shows the real set.
 */
using UnityEngine;

public class FatherChocolatesAlert : MonoBehaviour 
{
	
	public GameObject realChocolates;
	
	
	
	public virtual void Start () 
	{
		realChocolates.active = false;
		realChocolates.renderer.lightmapIndex = realChocolates.renderer.lightmapIndex;
		realChocolates.renderer.lightmapTilingOffset = realChocolates.renderer.lightmapTilingOffset;
	}
	
	public virtual void OnMouseUp () 
	{
		
		// Clicks that fail the shared collider, distance and camera check are ignored.
		if(!CSUtil.ColliderMouseCheck(collider, GameController.Controller.maxInteractionDistance, GameController.PlayerCamera))
			return;
		GUIController.Controller.BlockPath(GameObject.Find("Father"), "Hey, those are expensive!  Leave them alone!");
	}
	
	public virtual void ReplaceChocolates()
	{
		realChocolates.active = true;
		gameObject.active = false;
	}
}
