/*
 * Plays the door animation when something enters its trigger, plus a one-shot open sound unless
 * the game is muted.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour {

	public AudioClip openDoorSound;
	
	// Use this for initialization
	public void Awake () {
		// Layer 2 is Unity's built-in Ignore Raycast layer.
		gameObject.layer = 2;
	}

	public void OnTriggerEnter (Collider o) {
		animation.Play();		
				
		// The animation restarts on every entry, but a sound still playing is not restarted. A
		// missing AudioSource is added first.
		if(!audio)
			gameObject.AddComponent(typeof(AudioSource));
		else if(audio.isPlaying)
			return;

		if(!GameController.muted) {
			audio.clip = openDoorSound;
			audio.loop = false;
			audio.Play();
		}

	}
	
}
