/*
 * Replays this object's AudioSource clip forever, with a random pause between plays chosen from
 * minInterval to maxInterval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSoundInterval : MonoBehaviour {

	public float minInterval;
	public float maxInterval;
	float thisInterval;
	
	// Use this for initialization
	public IEnumerator Start () {
		
		// Reversed bounds end the coroutine, so no sound is ever scheduled.
		if(minInterval > maxInterval) {
			Debug.LogError("min bigger than max on " + name);
			yield break;
		}
        
		while(audio.isPlaying)
			yield return null;
		
        thisInterval = UnityEngine.Random.Range(minInterval, maxInterval);
        yield return new WaitForSeconds(thisInterval);
        
		while(true) {
            
			// While muted, the loop keeps its timing and only skips the play.
			if(!GameController.muted)
				audio.Play();
			
			thisInterval = UnityEngine.Random.Range(minInterval, maxInterval);
			// The wait includes the clip length, so the pause counts from the clip's end. A 3 s
			// clip with a range of 2–5 restarts 5–8 s later.
			yield return new WaitForSeconds(audio.clip.length + thisInterval);

		}
		
	}

}
