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
		this.mouseOffset = new Vector2((float)0, (float)0);
	}

	public virtual void Start()
	{
		Screen.showCursor = (bool)false;
		this.cursorState = CursorState.Normal;
		this.renderer.material.mainTexture = this.GetCursor();
	}

	public virtual void Update()
	{
		// While the renderer is hidden, the system cursor is in use, so state and position are
		// left alone.
		if (!this.renderer.enabled)
		{
			return;
		}
		if ((bool)Input.GetKey(KeyCode.Mouse0))
		{
			// Holding the button closes an open collectable cursor.
			if ((bool)(this.cursorState == CursorState.CollectableOpen))
			{
				this.cursorState = CursorState.CollectableClose;
			}
			else
			{
				if ((bool)(this.cursorState == CursorState.Normal))
				{
					if ((bool)(Application.loadedLevelName == "__loadpage"))
					{
						// On the load page, a held click never switches the cursor to Look.
					}
					// Look applies only when the intro camera is idle, spin mode is off and no
					// dialog is open.
					else if ((bool)(!GameController.Controller.introCamera.animation.isPlaying && (bool)!this.spinMode && (bool)!GUIController.Controller.GetDialogIsOpen()))
					{
						this.cursorState = CursorState.Look;
					}
				}
			}
		}
		else
		{
			if ((bool)Input.GetKeyUp(KeyCode.Mouse0))
			{
				if ((bool)(this.cursorState == CursorState.Look))
				{
					this.cursorState = CursorState.Normal;
				}
			}
		}
		// The texture is swapped only when the state changes, not on every frame.
		if ((bool)(this.cursorState != this.prevState))
		{
			this.renderer.material.mainTexture = this.GetCursor();
		}
		this.PositionCursor();
		// prevState must be updated after the comparison above, otherwise changes would go
		// undetected.
		this.prevState = this.cursorState;
	}

	public virtual void PositionCursor()
	{
		this.mousePos = Input.mousePosition;
		// Places the cursor 2 units in front of the camera, so it sits near the near plane.
		this.mousePos.z = (float)2;
		this.mouseObject.position = this.cam.ScreenToWorldPoint(this.mousePos);
	}

	public virtual Texture2D GetCursor()
	{
		if ((int)this.cursorState == (int)CursorState.Normal)
		{
			// The Normal state shows the spin texture while spin mode is active.
			return (Texture2D)((!this.spinMode) ? this.normalCursor : this.spin);
		}
		if ((bool)(this.cursorState == CursorState.Artifact))
		{
			return this.artifact;
		}
		if ((bool)(this.cursorState == CursorState.CollectableOpen))
		{
			return this.collectableOpen;
		}
		if ((bool)(this.cursorState == CursorState.CollectableClose))
		{
			return this.collectableClose;
		}
		if ((bool)(this.cursorState == CursorState.Look))
		{
			return this.look;
		}
		if ((bool)(this.cursorState == CursorState.Button))
		{
			return this.button;
		}
		if ((bool)(this.cursorState == CursorState.Character))
		{
			return this.talk;
		}
		Debug.LogWarning("no matching cursor staete");
		// Returns null for Normal-state values that have no case, which leaves the material
		// without a texture.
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
		this.spinMode = (bool)true;
		this.renderer.material.mainTexture = this.GetCursor();
	}

	public virtual void DeactivateSpinMode()
	{
		this.spinMode = (bool)false;
		this.renderer.material.mainTexture = this.GetCursor();
	}

	public virtual void UseNormalMouse()
	{
		Screen.showCursor = (bool)true;
		this.renderer.enabled = (bool)false;
	}

	public virtual void UseCustomMouse()
	{
		// Hides the system cursor again, as Start does, while the custom renderer is enabled.
		Screen.showCursor = (bool)false;
		this.renderer.enabled = (bool)true;
	}

	public virtual void Main()
	{

	}
}
