/*
 * Draws a custom cursor as a textured object that follows the mouse in front of a camera, in place
 * of the hidden system cursor. Update changes cursorState from the left button, while other
 * scripts set it through the pickup, drop and button methods. GetCursor maps the state, plus the
 * spin flag, to a texture. The texture is reassigned only when the state differs from the previous
 * frame's, so a change made outside Update shows on the next frame.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class MouseScript : MonoBehaviour
{
	public CursorState cursorState;
	public Texture2D normalCursor;
	public Texture2D artifact;
	public Texture2D collectableOpen;
	public Texture2D collectableClose;
	public Texture2D look;
	public Texture2D button;
	public Texture2D talk;
	public Texture2D spin;
	public Vector2 mouseOffset;
	public Transform mouseObject;
	public Camera cam;
	private CursorState prevState;
	private Texture2D itemTexture;
	private Vector3 mousePos;
	private Rect mouseRect;
	private bool spinMode;

	public MouseScript()
	{
		this.mouseOffset = new Vector2(0, 0);
	}

	public virtual void Start()
	{
		Screen.showCursor = false;
		this.cursorState = CursorState.Normal;
		this.renderer.material.mainTexture = this.GetCursor();
	}

	public virtual void Update()
	{
		// While the system cursor is in use this renderer is off, so state tracking and
		// positioning stop until UseCustomMouse.
		if (!this.renderer.enabled)
		{
			return;
		}
		if (Input.GetKey(KeyCode.Mouse0))
		{
			if (this.cursorState == CursorState.CollectableOpen)
			{
				this.cursorState = CursorState.CollectableClose;
			}
			else
			{
				// A held button turns the normal cursor into the look cursor, except on the
				// __loadpage scene, during the intro camera animation, in spin mode or while a
				// dialog is open.
				if (this.cursorState == CursorState.Normal)
				{
					if (Application.loadedLevelName == "__loadpage")
					{
					}
					else if (!GameController.Controller.introCamera.animation.isPlaying && !this.spinMode && !GUIController.Controller.GetDialogIsOpen())
					{
						this.cursorState = CursorState.Look;
					}
				}
			}
		}
		else
		{
			if (Input.GetKeyUp(KeyCode.Mouse0))
			{
				if (this.cursorState == CursorState.Look)
				{
					this.cursorState = CursorState.Normal;
				}
			}
		}
		if (this.cursorState != this.prevState)
		{
			this.renderer.material.mainTexture = this.GetCursor();
		}
		this.PositionCursor();
		this.prevState = this.cursorState;
	}

	public virtual void PositionCursor()
	{
		this.mousePos = Input.mousePosition;
		// Depth 2 places the cursor two world units in front of cam.
		this.mousePos.z = 2;
		this.mouseObject.position = this.cam.ScreenToWorldPoint(this.mousePos);
	}

	public virtual Texture2D GetCursor()
	{
		if (this.cursorState == CursorState.Normal)
		{
			return (!this.spinMode) ? this.normalCursor : this.spin;
		}
		if (this.cursorState == CursorState.Artifact)
		{
			return this.artifact;
		}
		if (this.cursorState == CursorState.CollectableOpen)
		{
			return this.collectableOpen;
		}
		if (this.cursorState == CursorState.CollectableClose)
		{
			return this.collectableClose;
		}
		if (this.cursorState == CursorState.Look)
		{
			return this.look;
		}
		if (this.cursorState == CursorState.Button)
		{
			return this.button;
		}
		if (this.cursorState == CursorState.Character)
		{
			return this.talk;
		}
		// An unmatched state logs a warning and returns null, which leaves the material with no
		// texture.
		Debug.LogWarning("no matching cursor staete");
		return null;
	}

	public virtual void CollectablePickup()
	{
		this.cursorState = CursorState.CollectableClose;
	}

	public virtual void CollectableDrop()
	{
		this.cursorState = CursorState.Normal;
	}

	public virtual void EnterButton()
	{
		this.cursorState = CursorState.Button;
	}

	public virtual void ExitButton()
	{
		this.cursorState = CursorState.Normal;
	}

	public virtual void ActivateSpinMode()
	{
		// spinMode is not part of cursorState, so Update would not notice the change, and the
		// texture is refreshed here.
		this.spinMode = true;
		this.renderer.material.mainTexture = this.GetCursor();
	}

	public virtual void DeactivateSpinMode()
	{
		this.spinMode = false;
		this.renderer.material.mainTexture = this.GetCursor();
	}

	public virtual void UseNormalMouse()
	{
		Screen.showCursor = true;
		this.renderer.enabled = false;
	}

	public virtual void UseCustomMouse()
	{
		// Hides the system cursor again, as Start does, while the custom renderer is enabled.
		Screen.showCursor = false;
		this.renderer.enabled = true;
	}

	public virtual void Main()
	{

	}
}
