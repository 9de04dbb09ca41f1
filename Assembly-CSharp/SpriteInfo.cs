/*
 * Serializable pair that links a path string to a texture.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteInfo
{
	public string path;
	public Texture2D sprite;

	public SpriteInfo(string p, Texture2D s)
	{
		this.path = p;
		this.sprite = s;
	}
}
