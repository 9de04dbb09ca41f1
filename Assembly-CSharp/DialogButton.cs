/*
 * Unity component with an empty mouse-down handler that subclasses can override.
 */
using UnityEngine;
using System;

[Serializable]
public class DialogButton : MonoBehaviour {
	public virtual void OnMouseDown() {
	}
}
