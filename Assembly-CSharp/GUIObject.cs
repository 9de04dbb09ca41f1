/*
 * Slides a GUI element on and off screen by playing one position clip forward or backward, with
 * optional sounds, and tracks its current state. Awake adds any missing AudioSource and Animation
 * components and registers the clip, so it must run before Start and the coroutines. Start snaps
 * to the default state by sampling the clip at its start or end.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUIObject : MonoBehaviour
{
	public AnimationClip positionClip;
	public GUIState defaultState;
	public AudioClip onScreenSound;
	public AudioClip offScreenSound;

	private bool mutedAudio;
	private GUIState currentState;

	public void Awake()
	{
		if (!audio)
			gameObject.AddComponent(typeof(AudioSource));
		audio.loop = false;
		// UI sounds are not scaled by the global listener volume.
		audio.ignoreListenerVolume = true;
		if (!animation)
		{
			gameObject.AddComponent(typeof(Animation));
			animation.playAutomatically = false;
		}
		if (positionClip)
			animation.AddClip(positionClip, positionClip.name);
		currentState = defaultState;
	}

	public void Start()
	{
		// The ignore state leaves the element wherever the scene placed it.
		if (positionClip && defaultState != GUIState.ignore)
		{
			int state = 0;
			if (defaultState == GUIState.offscreen)
				state = 0;
			else if (defaultState == GUIState.onscreen)
				state = 1;
			// Offscreen samples the clip's start and onscreen its end; inTransition also falls to
			// 0.
			GoToState(state);
		}
	}

	public IEnumerator OnScreen()
	{
		gameObject.renderer.enabled = true;
		animation[positionClip.name].speed = 1;
		PlayOnScreenAudio();
		animation.Play(positionClip.name);
		currentState = GUIState.inTransition;
		yield return StartCoroutine(HandleYield());
		currentState = GUIState.onscreen;
	}

	public IEnumerator OffScreen()
	{
		if (currentState == GUIState.onscreen)
			animation[positionClip.name].normalizedTime = 1;
		animation[positionClip.name].speed = -1;
		PlayOffScreenAudio();
		animation.Play(positionClip.name);
		currentState = GUIState.inTransition;
		yield return StartCoroutine(HandleYield());
		currentState = GUIState.offscreen;
		// The renderer is hidden only when the material is fully transparent.
		if (renderer.material.color.a == 0)
			gameObject.renderer.enabled = false;
	}

	public void GoToState(float normTime)
	{
		AnimationState state = animation[positionClip.name];
		state.enabled = true;
		state.weight = 1;
		state.normalizedTime = normTime;
		// Sample applies the pose at once; disabling the state afterward keeps the clip from
		// playing on.
		animation.Sample();
		state.enabled = false;
		if (normTime == 0)
		{
			currentState = GUIState.offscreen;
			if (renderer.material.color.a == 0)
				gameObject.renderer.enabled = false;
		}
		if (normTime == 1)
			currentState = GUIState.onscreen;
	}

	public void PlayOnScreenAudio()
	{
		if (!onScreenSound || mutedAudio)
			return;
		audio.clip = onScreenSound;
		audio.Play();
	}

	public void PlayOffScreenAudio()
	{
		if (!offScreenSound || mutedAudio)
			return;
		audio.clip = offScreenSound;
		audio.Play();
	}

	public void SetMute(bool mute)
	{
		mutedAudio = mute;
	}

	public IEnumerator HandleYield()
	{
		// Waits, one frame at a time, until the Animation component has no clip playing.
		while (animation.isPlaying)
			yield return null;
	}
}
