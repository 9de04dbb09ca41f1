/*
 * Component that holds a string id for its GameObject, set through SetID.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class UniversalID : MonoBehaviour
{
	public string id;

	public UniversalID()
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
