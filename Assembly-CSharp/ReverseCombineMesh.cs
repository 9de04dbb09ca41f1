/*
 * GetRenderers stores the MeshRenderers on this object and its children; Reverse immediately
 * destroys this object's MeshFilter and MeshRenderer, then this component.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ReverseCombineMesh : MonoBehaviour
{
	public MeshRenderer[] renderers;
	
	public void GetRenderers ()
	{
		renderers = GetComponentsInChildren<MeshRenderer>();
	}
	
	public void Reverse ()
	{
		DestroyImmediate(GetComponent(typeof(MeshFilter)) as MeshFilter);
		DestroyImmediate(GetComponent(typeof(MeshRenderer)) as MeshRenderer);
		DestroyImmediate(this);
	}
	
	public void Main ()
	{
	}
}
