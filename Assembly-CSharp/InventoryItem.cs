/*
 * Lets a scene object be collected into an inventory view, handled there and dragged onto
 * characters. The code treats a world y below -10 as being in the inventory view. There, hovering
 * grows the item, a click opens inspection and a drag moves it under the cursor. Above that
 * height, releasing the mouse over the item within interaction range adds it to the inventory and
 * destroys this object. Dropping a dragged item raycasts from the main camera: a close enough
 * character gets a transaction through GameController, and otherwise ReturnToInventory puts the
 * item back at inventoryPos. While zoomState is set, drag, release and hover scaling are ignored.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class InventoryItem : MonoBehaviour
{
	public string itemName;
	public string itemDescription;
	public Vector3 inventoryRotation;
	public float inventoryScale;
	public float verticalOffset;
	public Vector3 zoomRotation;
	/// <summary>
	/// Set only through SetZoomState; while true, OnMouseDrag and OnMouseUp return at once and
	/// OnMouseEnter skips both highlighting and scaling.
	/// </summary>
	protected bool zoomState;
	/// <summary>
	/// Local position that ReturnToInventory snaps back to; it stays at zero until SetInventoryPos
	/// is called.
	/// </summary>
	private Vector3 inventoryPos;
	/// <summary>
	/// Every size is derived from this: times inventoryScale at rest, then times 1.2 on hover and
	/// times 2 while dragged, so 0.5 with inventoryScale 1 gives 0.5, 0.6 and 1.0.
	/// </summary>
	protected Vector3 defaultScale;
	/// <summary>
	/// Compared with the release position in OnMouseUp to tell a click from a drag.
	/// </summary>
	private Vector2 mouseDownPos;
	private bool dragging;
	protected Vector3 originalBoundsCenter;
	
	public InventoryItem()
	{
		// Defaults to 1, so the resting size equals the captured scale unless the serialized value
		// differs.
		inventoryScale = 1;
	}
	
	public virtual void Awake()
	{
		// Awake runs before any hover or drag rescaling, so this is the unscaled size.
		defaultScale = transform.localScale;
	}
	
	public virtual void Start()
	{
		// A HighlightObject marked collectable is added only when none is attached, so a component
		// set up by hand keeps its settings.
		if (!GetComponent(typeof(HighlightObject)))
		{
			HighlightObject hl = gameObject.AddComponent(typeof(HighlightObject)) as HighlightObject;
			hl.itemType = ActionItem.collectable;
		}
	}
	
	public virtual void OnMouseDown()
	{
		mouseDownPos = Input.mousePosition;
	}
	
	public virtual void OnMouseEnter()
	{
		if (!dragging && !zoomState)
		{
			GUIController.Controller.inventoryView.HighlightInventoryItem(gameObject);
			
			if (transform.position.y < -10
				&& !zoomState
				&& !GUIController.Controller.journalView.menuMoving)
			{
				// The coroutines are started by name so that the opposite animation can be stopped
				// by name first; otherwise ScaleUp and ScaleDown would change the scale in the
				// same frames.
				StopCoroutine("ScaleDown");
				StartCoroutine("ScaleUp");
			}
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!dragging)
		{
			if (transform.position.y < -10 
				&& !zoomState
				&& !GUIController.Controller.journalView.menuMoving)
			{
				StopCoroutine("ScaleUp");
				StartCoroutine("ScaleDown");
			}
		}
		// The highlight is cleared on exit even during a drag or zoom.
		GUIController.Controller.inventoryView.RemoveHighlight(gameObject);
	}
	
	public virtual void OnMouseDrag()
	{
		if (zoomState)
		{
			return;
		}
		
		if (transform.position.y < -10)
		{
			DragItem();
		}
	}
	
	/// <summary>
	/// Runs as a coroutine so that the pickup branch can wait on the artifact message.
	/// </summary>
	public virtual IEnumerator OnMouseUp()
	{
		if (zoomState)
		{
			yield break;
		}
		
		
		if (!(transform.position.y <= -10))
		{
			if (CSUtil.ColliderMouseCheck(collider, GameController.Controller.maxInteractionDistance, GameController.PlayerCamera))
			{
				GUIController.Controller.inventoryView.AddItem(this);
				UnityEngine.Object.Destroy(gameObject);
				// The message coroutine is started on metaGUIView rather than on this object,
				// which is being destroyed.
				yield return GUIController.Controller.metaGUIView.StartCoroutine_Auto(GUIController.Controller.metaGUIView.ShowArtifactMessage(name + " added to Inventory!"));
			}
		}
		else if (Vector2.Distance(mouseDownPos, Input.mousePosition) < 10)
		{
			// A press and release less than 10 pixels apart counts as a click: moving 4 pixels
			// opens inspection, while moving 25 pixels drops the item.
			GUIController.Controller.StartCoroutine_Auto(GUIController.Controller.OpenInspection(this, false, false));
		}
		else
		{
			ReleaseItem();
		}
	}
	
	public virtual void SetInventoryPos(Vector3 pos)
	{
		inventoryPos = pos;
		Debug.LogWarning(inventoryPos);
	}
	
	public virtual Vector3 GetInventoryPos()
	{
		return inventoryPos;
	}
	
	public virtual Vector3 GetInventoryRot()
	{
		return inventoryRotation;
	}
	
	public virtual void SaveTransform()
	{
	}
	
	public virtual void LoadTransform()
	{
	}
	
	/// <summary>
	/// Called on every drag frame, so each step repeats while the mouse moves; ReleaseItem undoes
	/// the flag, the collider and the mouse-look suspension.
	/// </summary>
	public virtual void DragItem()
	{
		dragging = true;
		collider.enabled = false;
		GUIController.Controller.inventoryView.SetDraggingItem(this);
		CameraController.Controller.SuspendMouseLook(true);
		GUIController.Controller.inventoryView.RemoveHighlight(gameObject);
		// A z of 4 places the item 4 units in front of the inventory camera, under the cursor.
		Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 4);
		transform.position = GUIController.Controller.inventoryView.camera.ScreenToWorldPoint(pos);
		transform.localScale = defaultScale * inventoryScale * 2f;
		GUIController.Controller.mouseCursor.CollectablePickup();
		
	}
	
	public virtual void ReleaseItem()
	{
		dragging = false;
		collider.enabled = true;
		GUIController.Controller.inventoryView.SetDraggingItem(null);
		CameraController.Controller.SuspendMouseLook(false);
		RaycastHit hit = default(RaycastHit);
		// ScreenPointToRay uses only x and y, so the 10 here does not change the ray.
		Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
		Ray ray = Camera.main.ScreenPointToRay(pos);
		CharacterScript character = null;
		
		if (Physics.Raycast(ray, out hit))
		{
			print("hit : " + hit.collider.name);
			character = (hit.collider.gameObject.GetComponent(typeof(CharacterScript)) as CharacterScript);
			// Only a CharacterScript closer than maxInteractionDistance triggers a transaction; a
			// hit on anything else returns the item only if it is still in inventory space.
			if(character && (hit.distance < GameController.Controller.maxInteractionDistance))
			{
				print("character hit" + character.name);
				GameController.Controller.HandleTransaction(this, character);
			}
			else
			{
				if (transform.position.y <= -10)
				{
					ReturnToInventory();
				}
			}
		}
		else
		{
			print("no object hit");
			ReturnToInventory();
		}
		GUIController.Controller.mouseCursor.CollectableDrop();
	}
	
	/// <summary>
	/// Over about 0.2 seconds this lerps from the current scale toward 1.2 times the resting size
	/// with a rising fraction, which eases out.
	/// </summary>
	public virtual IEnumerator ScaleUp()
	{
		originalBoundsCenter = collider.bounds.center;
		for (float t = 0.0f; t < 0.2f; t += Time.deltaTime )
		{
			transform.localScale = Vector3.Lerp(transform.localScale, defaultScale * inventoryScale * 1.2f, t / .2f);
			// Shifting by how far the bounds center moved keeps the item growing about its visual
			// center instead of its pivot.
			transform.localPosition += originalBoundsCenter - collider.bounds.center;
			yield return null;
		}
	}
	
	/// <summary>
	/// Runs the same centred animation back to defaultScale times inventoryScale.
	/// </summary>
	public virtual IEnumerator ScaleDown()
	{
		originalBoundsCenter = collider.bounds.center;
		for (float t = 0.0f; t < 0.2f; t += Time.deltaTime )
		{
			transform.localScale = Vector3.Lerp(transform.localScale, defaultScale * inventoryScale, t / .2f);
			transform.localPosition += originalBoundsCenter - collider.bounds.center;
			yield return null;
		}
	}
	
	public virtual Vector3 GetDefaultScale()
	{
		return defaultScale;
	}
	
	/// <summary>
	/// Cancels the transaction sound and restores the resting scale and the position set by
	/// SetInventoryPos.
	/// </summary>
	public virtual void ReturnToInventory()
	{
		GameController.Controller.CancelTransactionSound();
		transform.localScale = defaultScale * inventoryScale;
		transform.localPosition = inventoryPos;
	}
	
	public virtual void SetZoomState(bool state)
	{
		zoomState = state;
	}
	
	public virtual void Main()
	{
	}
}
