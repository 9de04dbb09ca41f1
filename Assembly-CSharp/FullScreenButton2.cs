/*
 * Clickable object that toggles full-screen mode and shows the matching texture. Start records the
 * base scale, dims the material to alpha 0.25 and picks the texture from the current mode. Hover
 * raises alpha to 0.5 and, if scaleOnHover is set, scales to 1.1 times the base; exit restores
 * both. A release runs as a coroutine that waits 0.2 seconds, flips the mode, swaps the texture
 * and dims the material again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class FullScreenButton2 : MonoBehaviour
{
	public Texture2D fullScreenOff;
	public Texture2D fullScreenOn;
	public bool scaleOnHover;
	public bool mouseListen;
	public bool fullScreenState;
	/// <summary>
	/// Base scale from Start. Hover multiplies this, not the current scale, so repeated OnMouseOver
	/// calls do not compound.
	/// </summary>
	private Vector3 currentScale;

	public FullScreenButton2()
	{
		this.mouseListen = true;
		this.fullScreenState = Screen.fullScreen;
	}

	public virtual void Start()
	{
		this.currentScale = this.transform.localScale;
		Color mainColor = this.renderer.material.color;
		mainColor.a = 0.25f;
		this.renderer.material.color = mainColor;
		this.renderer.material.mainTexture = Screen.fullScreen ? this.fullScreenOn : this.fullScreenOff;
	}

	public virtual void OnMouseDown()
	{

	}

	public virtual IEnumerator OnMouseUp()
	{
		if (this.mouseListen)
		{
			// Cleared for the 0.2 second wait so a release during it is ignored, then set again
			// once the toggle finishes.
			this.mouseListen = false;
			if (!Screen.fullScreen)
			{
				yield return new WaitForSeconds(0.2F);
				Screen.fullScreen = !Screen.fullScreen;
				this.renderer.material.mainTexture = this.fullScreenOn;
				Color mainColor = this.renderer.material.color;
				mainColor.a = 0.25f;
				this.renderer.material.color = mainColor;
			}
			else
			{
				if (Screen.fullScreen)
				{
					yield return new WaitForSeconds(0.2F);
					Screen.fullScreen = !Screen.fullScreen;
					this.renderer.material.mainTexture = this.fullScreenOff;
					Color mainColor = this.renderer.material.color;
					mainColor.a = 0.25f;
					this.renderer.material.color = mainColor;
				}
			}
			this.mouseListen = true;
			if (this.scaleOnHover)
			{
				this.transform.localScale = this.currentScale;
			}
		}
	}

	public virtual void OnMouseOver()
	{
		if (this.scaleOnHover)
		{
			this.transform.localScale = this.currentScale * 1.1f;
		}
		Color mainColor = this.renderer.material.color;
		mainColor.a = 0.5f;
		this.renderer.material.color = mainColor;
	}

	public virtual void OnMouseExit()
	{
		if (this.scaleOnHover)
		{
			this.transform.localScale = this.currentScale;
		}
		Color mainColor = this.renderer.material.color;
		mainColor.a = 0.25f;
		this.renderer.material.color = mainColor;
	}

	public virtual void Main()
	{

	}
}
