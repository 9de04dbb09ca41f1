/*
 * Component that stores a string id on its GameObject, assigned through SetID.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class LightmapID : MonoBehaviour
{
	public string id;

	public LightmapID()
	{

	}

	public virtual void SetID(string newID)
	{
		this.id = newID;
	}

	public virtual void Main()
	{

	}
}
