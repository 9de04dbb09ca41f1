using UnityEngine;
using System.Collections;
using System;

		
/// <summary>
/// Keeps the inventory bar, item inspection, cash display and quit prompt. Items are copies made in
/// AddItem, never the scene objects.
/// </summary>
[Serializable]
public class InventoryView : MonoBehaviour {
	/// <summary>
	/// Holds GameObject copies only. RefreshInventoryInterface casts each entry to GameObject, so
	/// anything else would throw there.
	/// </summary>
	public ArrayList inventory = new ArrayList();
	public Transform inventoryAnchor;

	public float inventorySize = 1;
	public float inventorySpacing = 0.5f;
	
	public GameObject closeItemButton;
	public GUIObject inspectionBG, quitConfirmation, helpScreen;
	
	public TextMesh cashText;
	public TextMesh itemDescription;
	public int descriptionLineLength = 10;
	
	public float zoomedVerticalPos = 0.5f, zoomedScaleFactor = 1;
	public float zoomMouseSpeed = 2, zoomRotateSpeed = 0.5f;
	
	public CharacterChecklist charChecklist;
	
	public Camera objectViewer;

	private InventoryItem draggingItem;
	public InventoryItem inspectedItem;
	private int inspectedItemLayer;
	
	Vector3 centerScreen;
	
	// transforms
	private GameObject inventoryParent;
	private GameObject tempArtifact, tempParent;
	private Transform prevParent;
	private Vector3 prevPos;
	
	public virtual void Start() {
		// The hidden sphere is reused as the pivot for every inspection. It stays inactive except
		// while an item is zoomed.
		tempParent = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		tempParent.renderer.enabled = false;
		tempParent.active = false;
		
		// prepare the items folder
		inventoryParent = new GameObject();
		inventoryParent.name = "InventoryParent";
		inventoryParent.transform.parent = inventoryAnchor.transform;
		
		// setup anchor position
		centerScreen = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10));
		Vector3 anchorPos = inventoryAnchor.position;
		anchorPos.x = centerScreen.x; // start at top center
		inventoryAnchor.position = anchorPos;
		inventoryAnchor.renderer.enabled = false; // hide anchor
		
		closeItemButton.active = false;
		
		RefreshInventoryInterface();
		UpdateCash();
	}
	
	public virtual void AddItem(InventoryItem item) {
		GameController.Controller.PickupObjectSound();
		
		print("added: " + item.name);		
		GUIController.Controller.CheckTutorial("added: " + item.name);
		
		// The copy takes the item's inventory rotation. Its position is set later by
		// RefreshInventoryInterface once it is parented.
		GameObject invItem = (GameObject)Instantiate(item.gameObject, Vector3.zero, Quaternion.Euler(item.GetInventoryRot()));		
		invItem.transform.localScale = Vector3.one * item.inventoryScale;
		invItem.name = item.name;
		
		// fix item's lighting		
		CSUtil.MoveToLayer(invItem.transform, 9);		
		inventory.Add(invItem);
		
		// lightmap stuff
		var renderers = (UnityScript.Lang.Array)invItem.GetComponentsInChildren(typeof(Renderer));		
		// GetComponentsInChildren may already include the root renderer, so that renderer can be
		// processed twice. Resetting it twice has the same result.
		if(invItem.renderer) renderers.Add(invItem.renderer);
		
		// The lightmap index and tiling are reset with isStatic briefly set, then set back to
		// false so the copy can move with the bar.
		foreach (Renderer ren in renderers) {
			ren.gameObject.isStatic = true;
			ren.lightmapIndex = 255;
			Vector4 tilingOffset = ren.lightmapTilingOffset;
			tilingOffset.x = 1;
			tilingOffset.y = 1;
			tilingOffset.z = 0;
			tilingOffset.w = 0;
			ren.lightmapTilingOffset = tilingOffset;
			ren.gameObject.isStatic = false;
		}
		
		// assign item type
		(invItem.GetComponent(typeof(HighlightObject)) as HighlightObject).itemType = ActionItem.inventory;

		RefreshInventoryInterface();
		GUIController.Controller.HideActionLabel();
	}

	public virtual void RefreshInventoryInterface() {		
		var count = inventory.Count;	
		inventoryParent.transform.position = inventoryAnchor.position;
		
		// refresh the inventory parent first
		var counter = 0;
		foreach (GameObject item in inventory) {			
			item.transform.parent = inventoryParent.transform;
			
			// refresh horizontal layout
			var offset = Vector2.zero;
			// Each slot steps by inventorySize + inventorySpacing. For example, with 1 and 0.5 the
			// slots fall at x = 0, 1.5 and 3.
			offset.x = counter * (inventorySize + inventorySpacing);
			offset.y = (item.GetComponent(typeof(InventoryItem)) as InventoryItem).verticalOffset;
			
			// update item positions
			item.transform.localPosition = Vector3.zero + new Vector3(offset.x, offset.y, 0);
			
			// reposition anchor to center inventory
			inventoryParent.transform.position = inventoryAnchor.position;
			Vector3 parentPos = inventoryParent.transform.position;
			// The parent is shifted left by half of the last slot's x, which centres the row on
			// the anchor. With three slots at 0, 1.5 and 3 the shift is -1.5. Only the final pass
			// counts, so the left shift is half the bar's width.
			parentPos.x = inventoryParent.transform.position.x - (offset.x / 2);
			inventoryParent.transform.position = parentPos;
			counter++;
		}
		
		// re-evaluate the position of inventory items after we've reset the anchor position
		foreach (GameObject item in inventory) {
			(item.GetComponent(typeof(InventoryItem)) as InventoryItem).SetInventoryPos(item.transform.localPosition);
		}
	}
	
	public virtual void RemoveItem(GameObject item) {
		for (int i = 0; i < inventory.Count; i++) {
			print(inventory[i]);
			// Matching is by name, so every copy with the same name is removed. Removing at an
			// index shifts the next entry into that index, so the loop looks at that index again.
			if (((UnityEngine.Object)inventory[i]).name == item.name) {
				Destroy((UnityEngine.Object)inventory[i]);	
				inventory.RemoveAt(i);
				i--;
			}			
		}
		
		RefreshInventoryInterface();
	}
	
	public virtual void HighlightInventoryItem(GameObject item) {
	}	
	
	public virtual void RemoveHighlight(GameObject item) {
	}
	
	public virtual IEnumerator ZoomItem(InventoryItem item) {	
		// setup screen for inspection
		inspectionBG.StartCoroutine(inspectionBG.OnScreen());
		CameraController.Controller.SuspendMouseLook(true);		
		
		// caching
		inspectedItem = item;	
		item.SetZoomState(true);
		
		// close button init
		closeItemButton.active = true;
		
		// store item's current parent
		prevParent = item.transform.parent;	
		
		// modify inspection parameters
		item.transform.localScale = item.GetDefaultScale() * 2;
		// This local reset is overwritten by the world rotation on the next line.
		item.transform.localEulerAngles = Vector3.zero - new Vector3(0, 0, 0); // used zero-zero-zero rotation, like the cursor		
		item.transform.eulerAngles = item.zoomRotation;
		
		// change item's layer for inspection
		inspectedItemLayer = item.gameObject.layer;
		CSUtil.MoveToLayer(item.gameObject.transform, 9);

		// setup parent object to allow easier swivelling of object
		tempParent.active = true;
		// The collider is enabled only so its bounds can be read for the pivot. It is turned off
		// again so the item cannot be clicked while zoomed.
		item.collider.enabled = true;
		tempParent.transform.position = item.collider.bounds.center;
		item.transform.parent = tempParent.transform;
		item.collider.enabled = false;

		// world scale to viewport space, followed by remapping for zoom distance values	
		float distance = CSUtil.ScaleToViewport(item.gameObject) * zoomedScaleFactor;
		
		// move temporary parent to the camera viewport-space values
		tempParent.transform.position = objectViewer.ViewportToWorldPoint(new Vector3(0.5f, zoomedVerticalPos, distance));	
		
		// add swivel script to object
		var rotScript = tempParent.gameObject.AddComponent(typeof(RotateObject)) as RotateObject;
		rotScript.inputMultiplier = zoomRotateSpeed;
		rotScript.rotAxis = eAxis.Y;
		rotScript.isResponsive = true;		
			
		// lock the camera input, use another kind of input
		GUIController.Controller.mouseCursor.ActivateSpinMode();
		
		// show item description and close button
		itemDescription.text = CSUtil.Wrap(item.itemDescription, descriptionLineLength);
		(itemDescription.GetComponent(typeof(GUIObject)) as GUIObject).StartCoroutine((itemDescription.GetComponent(typeof(GUIObject)) as GUIObject).OnScreen());
		// The close button's collider is enabled only after its slide-in finishes, so it cannot be
		// clicked mid-animation.
		yield return (closeItemButton.GetComponent(typeof(GUIObject)) as GUIObject).StartCoroutine((closeItemButton.GetComponent(typeof(GUIObject)) as GUIObject).OnScreen());
		closeItemButton.collider.enabled = true;
	}	
	
	/// <summary>
	/// Expects a prior ZoomItem. inspectedItem, prevParent and inspectedItemLayer all come from
	/// that call.
	/// </summary>
	public virtual void CloseItem() {	
		inspectedItem.SetZoomState(false);
		
		// restore item
		inspectedItem.gameObject.layer = inspectedItemLayer; // restore layer
		inspectedItem.collider.enabled = true; // reenable collider
		inspectedItem.transform.rotation = Quaternion.Euler(inspectedItem.GetInventoryRot()); // restore rotation		
		
		// remove parent component
		UnityEngine.Object.Destroy((RotateObject)tempParent.GetComponent(typeof(RotateObject)));
		inspectedItem.transform.parent = prevParent; // restore parent
		tempParent.active = false; // hide parent	
		
		// Exact type check, so subclasses of Artifact take the else branch.
		if(inspectedItem.GetType() == typeof(Artifact)) (inspectedItem as Artifact).LoadTransform();
		else { // reinitialize position and scale values
			inspectedItem.transform.localPosition = inspectedItem.GetInventoryPos();
			inspectedItem.transform.localScale = Vector3.one * inspectedItem.inventoryScale;
		}
		
		inspectedItem = null;
		CameraController.Controller.SuspendMouseLook(false);
		
		// unlock cursor and restore previous cursor state
		GUIController.Controller.mouseCursor.DeactivateSpinMode();
		
		// hide description and close button
		(itemDescription.GetComponent(typeof(GUIObject)) as GUIObject).StartCoroutine((itemDescription.GetComponent(typeof(GUIObject)) as GUIObject).OffScreen());
		(closeItemButton.GetComponent(typeof(GUIObject)) as GUIObject).StartCoroutine((closeItemButton.GetComponent(typeof(GUIObject)) as GUIObject).OffScreen());
		closeItemButton.collider.enabled = false;
	}
	
	public virtual InventoryItem GetDraggingItem() {
		return draggingItem;	
	}

	public virtual void SetDraggingItem(InventoryItem item) {
		draggingItem = item;	
	}
	
	public virtual void UpdateCash() {
		cashText.text = GameController.cashCount.ToString(); // update cash text
	}
	
	public virtual void QuitClicked() {
		inspectionBG.StartCoroutine(inspectionBG.OnScreen());
		quitConfirmation.StartCoroutine(quitConfirmation.OnScreen());
	}
}
