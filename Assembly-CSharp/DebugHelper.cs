/*
 * Holds an inspector-visible Event array; OnGUI and Main have empty bodies.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DebugHelper : MonoBehaviour
{
	public Event[] events;
	
	public void OnGUI ()
	{
	}
	
	public void Main ()
	{
	}
}
