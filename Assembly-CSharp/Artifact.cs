/*
 * Handles a collectible artifact. When clicked in the world within reach, it reports the find to
 * the game controller. When a collected copy sits at or below y = -10, the click opens the
 * inspection view instead. Start ensures a HighlightObject marks it as an artifact and snapshots
 * the local pose, which LoadTransform restores. ScaleUp and ScaleDown ease toward 1.2 times
 * defaultScale or back over half a second, shifting position each frame to keep the collider's
 * bounds center fixed.
 */
using UnityEngine;
using System.Collections;

public class Artifact : InventoryItem
{
	//white or partly colored
	public bool collected;
	public Material savedMaterial;
	
	private Vector3 preZoomPos;
	private Vector3 preZoomRot;
	private Vector3 preZoomScale;
	
	public override void Start () {
		
		if (!(this.GetComponent(typeof(HighlightObject)))){
			HighlightObject added = (HighlightObject)this.gameObject.AddComponent(typeof(HighlightObject));
			added.itemType = ActionItem.artifact;
		}
		
		SaveTransform();
		
	}
	
	public override void OnMouseDown () {
		
	}
	
	public override void OnMouseDrag () {
	}
	
	public override IEnumerator OnMouseUp () {
		
		// Clicks do nothing while zoomed. A reachable artifact in the world is reported as found;
		// a journal artifact (y <= -10) opens the inspection view once it is collected.
		if(zoomState) { } 
		else if(!(this.transform.position.y <= -10) && CSUtil.ColliderMouseCheck(this.collider, GameController.Controller.maxInteractionDistance, GameController.PlayerCamera)){
			
			GameController.Controller.FoundArtifact(this);
			
		}
		else if(this.transform.position.y <= -10 && collected){
			
			//stop other coroutine, reset scale, and display inspectionview
			StopAllCoroutines();
			// A scaling coroutine stopped midway could leave the artifact partly enlarged, so the
			// scale is reset before inspecting.
			this.transform.localScale = defaultScale;
			GUIController.Controller.StartCoroutine(
					GUIController.Controller.OpenInspection(this, true, false));
			
		}
		
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public override void SaveTransform(){
		
		preZoomPos = transform.localPosition;
		preZoomRot = transform.localEulerAngles;
		preZoomScale = this.transform.localScale;
		
	}
	
	public override void LoadTransform(){
		
		transform.localPosition = preZoomPos;
		transform.localEulerAngles = preZoomRot;
		this.transform.localScale = preZoomScale;
		
	}
	
	public override IEnumerator ScaleUp () {
		
		originalBoundsCenter = this.collider.bounds.center;
		
		for (float time = 0.0f; time < 0.5f; time += Time.deltaTime)
		{
			// Lerps from the current scale, so the change eases out: at time 0.25 the factor is
			// 0.5, closing half the remaining gap.
			this.transform.localScale = Vector3.Lerp(this.transform.localScale, defaultScale * 1.2f, time/0.5f);
			// Scaling happens around the pivot and moves the bounds center; adding the difference
			// back keeps the artifact visually in place.
			this.transform.localPosition += (this.originalBoundsCenter - this.collider.bounds.center);
			yield return null;
		}
	}
	
	public override IEnumerator ScaleDown () {
		
		originalBoundsCenter = this.collider.bounds.center;
		
		for (float time = 0.0f; time < 0.5f; time += Time.deltaTime)
		{
			this.transform.localScale = Vector3.Lerp(this.transform.localScale, defaultScale, time/0.5f);
			this.transform.localPosition += (this.originalBoundsCenter - this.collider.bounds.center);
			yield return null;
		}		
	}
}
