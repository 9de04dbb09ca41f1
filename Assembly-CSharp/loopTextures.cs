/*
 * Cycles the renderer's texture through textures. It advances every delay seconds from Start, or,
 * if remotelyControlled is set, only when another script calls nextTexture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class loopTextures : MonoBehaviour
{
	public Texture2D[] textures;
	public float delay;
	public bool remotelyControlled;
	private int counter;

	public loopTextures()
	{
		this.delay = 1F;
	}

	public virtual IEnumerator Start()
	{
		if (!this.remotelyControlled)
		{
			bool done = default(bool);
			while (!done)
			{
				yield return new WaitForSeconds(this.delay);
				this.nextTexture();
			}
		}
	}

	public virtual void nextTexture()
	{
		checked
		{
			// The counter advances before the texture is assigned, so with three textures
			// successive calls show 1, 2, 0, 1.
			this.counter++;
		}
		if (this.counter == this.textures.Length)
		{
			this.counter = 0;
		}
		this.renderer.material.mainTexture = this.textures[this.counter];
	}

	public virtual void Main()
	{

	}
}
