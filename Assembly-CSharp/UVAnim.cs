/*
 * Plays a flipbook from a texture atlas by setting the material's UV offset and scale to one
 * rectangle of frames at a time. PlayCoroutine steps through frames at frameRate. Play runs it
 * once, or again and again while okToPlay holds if loop is set. Stop ends playback and shows frame
 * 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[AddComponentMenu("SelraRen/UV Animation")]
public class UVAnim : MonoBehaviour
{
	public string animationName;

	public bool playAutomatically;

	public bool loop;

	public Texture2D UVAnimAtlas;

	public Rect[] frames;

	public float frameRate;

	private bool okToPlay;

	private int currentFrame;

	public UVAnim()
	{
		this.frameRate = 24F;
	}

	public virtual void Start()
	{
		if (this.playAutomatically)
		{
			this.StartCoroutine_Auto(this.Play());
		}
	}

	public virtual void SetFrames(Rect[] f)
	{
		this.frames = f;
	}

	public virtual void EditorUpdate()
	{
		this.renderer.sharedMaterial.mainTexture = this.UVAnimAtlas;
		this.UpdateFrame();
	}

	public virtual void UpdateFrame()
	{
		// Each Rect is in UV units: x and y give the offset, width and height the tiling. Writing
		// sharedMaterial changes every renderer that uses the material.
		this.renderer.sharedMaterial.mainTextureOffset = new Vector2(this.frames[this.currentFrame].x, this.frames[this.currentFrame].y);
		this.renderer.sharedMaterial.mainTextureScale = new Vector2(this.frames[this.currentFrame].width, this.frames[this.currentFrame].height);
	}

	public virtual void GoToFrame(int f)
	{
		this.currentFrame = f;
		this.UpdateFrame();
	}

	public virtual void GoToRelativeFrame(int i)
	{
		checked
		{
			// Callers must keep the result inside the range of frames, because UpdateFrame indexes
			// it directly.
			this.currentFrame += i;
		}
		this.UpdateFrame();
	}

	public virtual int GetCurrentFrame()
	{
		return this.currentFrame;
	}

	public virtual IEnumerator Play()
	{
		this.okToPlay = true;
		if (this.loop)
		{
			while (this.okToPlay)
			{
				// Started by name so that Stop can end it with StopCoroutine using the same name.
				yield return StartCoroutine("PlayCoroutine");
			}
		}
		else
		{
			StartCoroutine("PlayCoroutine");
		}
	}

	public virtual void Stop()
	{
		this.StopCoroutine("PlayCoroutine");
		this.okToPlay = false;
		this.GoToFrame(0);
	}

	public virtual IEnumerator PlayCoroutine()
	{
		float f = default(float);
		while (f < this.frames.Length)
		{
			this.GoToFrame((int)Mathf.Floor(f));
			yield return null;
			// At frameRate 24 and 60 rendered frames per second, f grows by 0.4 per frame, so each
			// atlas frame shows for two or three frames.
			f += Time.deltaTime * this.frameRate;
		}
	}

	public virtual void Main()
	{

	}
}
