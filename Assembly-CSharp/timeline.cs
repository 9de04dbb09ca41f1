/*
 * Named texture sequence with a frame rate and loop type. The constructor keeps the caller's array
 * t and leaves eLoopType at its default.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class timeline
{
	public loopType eLoopType;

	public string name;

	public float frameRate;

	public Texture2D[] textures;

	public timeline(string n, Texture2D[] t, float fr)
	{
		this.name = n;
		this.textures = new Texture2D[t.Length];
		this.textures = t;
		this.frameRate = fr;
	}
}
