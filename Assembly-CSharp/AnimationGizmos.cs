/*
 * Marks the path of the default animation clip in the editor with wire spheres at sampled
 * positions.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AnimationGizmos : MonoBehaviour
{
	public AnimationState animState;
	public Transform transformCache;
	
	public virtual void OnDrawGizmos ()
	{
		if (animation.clip.length >= 1){
			animState = animation[animation.clip.name];
			transformCache = transform;
			animState.enabled = true;
			animState.weight = 1;
			// Samples at whole seconds only: a 3.5-second clip is posed at 0, 1, 2 and 3, and a
			// clip shorter than one second is skipped by the check above.
			for (int i = 0; i < animation.clip.length; i++) {
				animState.time = i;
				animation.Sample();
				Gizmos.DrawWireSphere(transformCache.position, 0.15f);
			}
			animState.enabled = false;
		}
	}
	
	public virtual void Main ()
	{
	}
}
