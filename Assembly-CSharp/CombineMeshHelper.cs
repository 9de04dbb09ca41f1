/*
 * Only holds an inspector-assigned array of GameObjects; it runs no logic.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("SelraRen/Combine Mesh Holder")]
public class CombineMeshHelper : MonoBehaviour
{
	public GameObject[] meshParents;
	
	public void Main ()
	{
	}
}
