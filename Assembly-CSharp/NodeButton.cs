/*
 * Clickable marker that starts camera travel along the FollowPath on its parent. A confirmed click
 * passes the path, this button's direction and its position to CameraController.PlayNewPath.
 * Hovering notifies metaGUIView and shows an arrow label. SetBlocked hides the renderer and
 * collider, and ShowButton refuses while blocked. Unblocking shows the button again only when the
 * controller's showLabels is set.
 */
using UnityEngine;

[System.Serializable]
public class NodeButton : MonoBehaviour
{
	public string nodeDescription;
	private FollowPath path;
	public Direction direction;
	public bool blocked;
	/// <summary>
	/// This must be assigned before SetBlocked(false) is called, since that reads
	/// controller.showLabels.
	/// </summary>
	public NodeController controller;
	private float viewPortPos;
	private bool visible;
	private Vector3 setupAngle;
	
	public virtual void Awake()
	{
		// The button must be a child of an object that carries the FollowPath it plays.
		path = (transform.parent.GetComponent(typeof(FollowPath)) as FollowPath);
		if (!(path)) Debug.LogError("Path has no parent: " + transform.parent.name);
	}
	
	public virtual void OnMouseUp()
	{
		// The same release-position check as NavButton, but through GameController.PlayerCamera.
		if (CSUtil.ColliderMouseCheck(collider, 100, GameController.PlayerCamera))
		{
			PlayPath();
		}
	}
	
	public virtual void PlayPath()
	{
		CameraController.Controller.PlayNewPath(path, direction, transform.position);
	}
	
	public virtual void OnMouseEnter()
	{
		print("node enter");
		GUIController.Controller.metaGUIView.OnNodeButtonEnter(this);
		GUIController.Controller.ShowActionLabel(gameObject, ActionItem.arrow, string.Empty);
	}
	
	public virtual void OnMouseExit()
	{
		GUIController.Controller.metaGUIView.OnNodeButtonExit();
		GUIController.Controller.HideActionLabel();
	}
	
	public virtual void SetBlocked(bool b)
	{
		blocked = b;
		if (blocked)
		{
			HideButton();
		}
		else
		{
			print(transform.parent);
			// With showLabels off, an unblocked button stays hidden until ShowButton is called.
			if (controller.showLabels) ShowButton();
		}
	}
	
	public virtual void ShowButton()
	{
		// Blocking wins, so a blocked button cannot be shown this way.
		if (!blocked)
		{
			renderer.enabled = true;
			collider.enabled = true;
		}
	}
	
	public virtual void HideButton()
	{
		// Disabling the collider also stops mouse events, so a hidden button cannot be clicked.
		renderer.enabled = false;
		collider.enabled = false;
	}
	
	public virtual FollowPath GetPath()
	{
		return path;
	}
	
	public virtual void OnBecameVisible()
	{
		// Set by Unity when the renderer becomes visible to any camera, and cleared in
		// OnBecameInvisible.
		visible = true;
	}
	
	public virtual void OnBecameInvisible()
	{
		visible = false;
	}
	
	
	
	public virtual void Main()
	{
	}
}
