/*
 * Mutes a set of audio sources unless something is inside this object's trigger, restoring their
 * recorded volumes on entry.
 */
using UnityEngine;

public class SoundTrigger : MonoBehaviour {

	public AudioSource[] audioSources;
	public GameObject[] interiorPrefabs;
	
	float[] originalVolume;
	
	// Use this for initialization
	public void Start () {
		originalVolume = new float[audioSources.Length];
		// Empty slots are skipped and keep a recorded volume of 0.
		for(var a = 0; a < audioSources.Length; a++) {
            if(audioSources[a]) {
                print(audioSources[a].name + " " + audioSources[a].volume);
                originalVolume[a] = audioSources[a].volume;
            }
		}
		
		// Layer 2 is Unity's Ignore Raycast layer.
		gameObject.layer = 2;
		// Starts with everything muted, as if nothing were inside.
		OnTriggerExit();
	}
	
	public void OnTriggerEnter () {
		for(var a = 0; a < audioSources.Length; a++) {
			if(audioSources[a])
				audioSources[a].volume = originalVolume[a];
		}
	}


	public void OnTriggerExit () {
		// Volumes drop to 0 but keep playing, so re-entry resumes mid-clip.
		for(var a = 0; a < audioSources.Length; a++) {
			if(audioSources[a])
				audioSources[a].volume = 0;
		}
	}
}
