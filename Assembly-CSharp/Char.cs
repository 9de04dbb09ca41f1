/*
 * Serializable checklist entry: name, discovery flag and its display objects.
 */
using UnityEngine;

[System.Serializable]
public class Char{
	
	public string name;
	public bool discovered;
	public GameObject charOff;
	public GameObject charOn;
	public GameObject charCheckmark;
	public UVAnim spinningCoin;
	
}
