/*
 * Component whose only method is an empty Update.
 */
using UnityEngine;

public class StartGameSequenceHelper : MonoBehaviour {

	public void Update () {
	
	}
	
}
