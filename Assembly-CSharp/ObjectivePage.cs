/*
 * Component whose Update and AddObjective methods are both empty.
 */
using UnityEngine;
using System;

[Serializable]
public class ObjectivePage : MonoBehaviour {
	public virtual void Update() {
	}
	
	public virtual void AddObjective() {
	}
}
