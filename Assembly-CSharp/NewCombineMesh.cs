/*
 * An empty component whose only method, Main, has no body.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NewCombineMesh : MonoBehaviour
{
	public void Main ()
	{
	}
}
