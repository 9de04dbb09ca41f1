/*
 * Unity component whose per-frame Update method is empty.
 */
using UnityEngine;
using System;

[Serializable]
public class ObjectiveButton : MonoBehaviour {
	public virtual void Update() {
	}
}
