/*
 * Turns pointer input into MouseDown and MouseUp messages for scene objects and registered
 * listeners. Update writes the pointer position to the static inputPosition, using (-1, -1) for no
 * press, and works out touchMovement from the previous frame. When a press starts, a ray is cast
 * through each camera and the hit object gets MouseDown. When the press ends, that same stored
 * object gets MouseUp, not whatever lies under the release point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class TouchInterface : MonoBehaviour
{
	/// <summary>
	/// Static so other scripts can read it without a reference; (-1, -1) means nothing is pressed
	/// this frame.
	/// </summary>
	public static Vector2 inputPosition;

	public static Vector2 touchMovement;

	public bool guiTest;

	public Camera[] cameras;

	private bool trackMouse;

	private bool firstFrame;

	private Vector2 prevInputPos;

	private GameObject mouseDownObject;

	private global::UnityScript.Lang.Array mouseUpSubscribers;

	private global::UnityScript.Lang.Array mouseDownSubscribers;

	public TouchInterface()
	{
		this.mouseUpSubscribers = new global::UnityScript.Lang.Array();
		this.mouseDownSubscribers = new global::UnityScript.Lang.Array();
	}

	public virtual void Start()
	{

	}

	public virtual void Update()
	{
		if (0 < Input.touchCount)
		{
			TouchInterface.inputPosition = Input.touches[0].position;
		}
		if (Input.GetKey(KeyCode.Mouse0))
		{
			TouchInterface.inputPosition = Input.mousePosition;
		}
		else
		{
			// The (-1, -1) marker is the empty state that the edge checks below compare against.
			TouchInterface.inputPosition = new Vector2(-1f, -1f);
		}
		// Movement is measured only while pressed on both frames, so the first frame of a press
		// reads as zero.
		if (this.prevInputPos != new Vector2(-1f, -1f) && TouchInterface.inputPosition != new Vector2(-1f, -1f))
		{
			TouchInterface.touchMovement = TouchInterface.inputPosition - this.prevInputPos;
		}
		else
		{
			TouchInterface.touchMovement = Vector2.zero;
		}
		if (this.prevInputPos == new Vector2(-1f, -1f) && TouchInterface.inputPosition != new Vector2(-1f, -1f))
		{
			this.CheckMouseMessages(true, TouchInterface.inputPosition);
		}
		if (this.prevInputPos != new Vector2(-1f, -1f) && TouchInterface.inputPosition == new Vector2(-1f, -1f))
		{
			// The release uses the last pressed position because the current one is the marker.
			this.CheckMouseMessages(false, this.prevInputPos);
		}
		this.prevInputPos = TouchInterface.inputPosition;
	}

	public virtual void CheckMouseMessages(bool mouseStateDown, Vector2 mouseInputPos)
	{
		Vector3 inputPos3d = new Vector3(mouseInputPos.x, mouseInputPos.y, 0f);
		Ray rayOldSchool = default(Ray);
		RaycastHit hitOldSchool = default(RaycastHit);
		int i = 0;
		while (i < this.cameras.Length)
		{
			rayOldSchool = cameras[i].ScreenPointToRay(inputPos3d);
			// On a press, the first camera whose ray hits wins: the object is stored and the early
			// return below ends the loop. If no camera hits, neither an object nor the subscribers
			// get MouseDown.
			if (Physics.Raycast(rayOldSchool, out hitOldSchool))
			{
				if (mouseStateDown)
				{
					this.mouseDownObject = hitOldSchool.collider.gameObject;
					this.mouseDownObject.SendMessage("MouseDown", null, SendMessageOptions.DontRequireReceiver);
					GameObject item = default(GameObject);
					IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.mouseDownSubscribers);
					while (enumerator.MoveNext())
					{
						item = ((GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(GameObject)));
						item.SendMessage("MouseDown", null, SendMessageOptions.DontRequireReceiver);
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
					}
				}
			}
			// A release notifies only if the press hit something. The object is cleared on the
			// first camera, so later passes of the loop send nothing more.
			if (!mouseStateDown && this.mouseDownObject)
			{
				this.mouseDownObject.SendMessage("MouseUp", null, SendMessageOptions.DontRequireReceiver);
				this.mouseDownObject = null;
				GameObject item = default(GameObject);
				IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.mouseUpSubscribers);
				while (enumerator.MoveNext())
				{
					item = ((GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(GameObject)));
					item.SendMessage("MouseUp", null, SendMessageOptions.DontRequireReceiver);
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				}
			}
			if (this.mouseDownObject)
			{
				return;
			}
			checked
			{
				i++;
			}
		}
	}

	public virtual void RegisterForMouseDown(GameObject obj)
	{
		this.mouseDownSubscribers.Push(obj);
	}

	public virtual void RegisterForMouseUp(GameObject obj)
	{
		this.mouseUpSubscribers.Push(obj);
	}

	public virtual GameObject GetMouseDownObject()
	{
		return this.mouseDownObject;
	}

	public virtual void Main()
	{

	}
}
