using UnityEngine;

public class Player : MonoBehaviour {

    /// <summary>
    /// Last Player to wake becomes the static reference; one instance is expected per scene.
    /// </summary>
    public static Player Controller;

	// Use this for initialization
	public void Awake () {
        Controller = this;
	}
	
}
