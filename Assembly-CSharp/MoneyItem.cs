/*
 * Carries a money amount, which GetQuantity exposes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MoneyItem : MonoBehaviour
{
	public float quantity;
	
	public virtual float GetQuantity()
	{
		return quantity;
	}
	
	public virtual void Main()
	{
	}
}
