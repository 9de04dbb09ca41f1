using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Quit : MonoBehaviour
{
	public Quit()
	{

	}

	public virtual void OnMouseDown()
	{
		// Sets r, g and b to 0 one at a time, which leaves alpha unchanged.
		int val = 0;
		Color mainColor = this.renderer.material.color;
		mainColor.r = val;
		this.renderer.material.color = mainColor;
		val = 0;
		mainColor = this.renderer.material.color;
		mainColor.g = val;
		this.renderer.material.color = mainColor;
		val = 0;
		mainColor = this.renderer.material.color;
		mainColor.b = val;
		this.renderer.material.color = mainColor;
	}

	public virtual void OnMouseUp()
	{
		// Application.Quit is ignored in the editor and web player, so the colour reset below
		// still runs there.
		Application.Quit();
		float val = 0.5f;
		Color mainColor = this.renderer.material.color;
		mainColor.r = val;
		this.renderer.material.color = mainColor;
		val = 0.5f;
		mainColor = this.renderer.material.color;
		mainColor.g = val;
		this.renderer.material.color = mainColor;
		val = 0.5f;
		mainColor = this.renderer.material.color;
		mainColor.b = val;
		this.renderer.material.color = mainColor;
	}

	public virtual void OnMouseEnter()
	{
		// Hover sets mid grey (0.5, 0.5, 0.5) without touching alpha.
		float val = 0.5f;
		Color mainColor = this.renderer.material.color;
		mainColor.r = val;
		this.renderer.material.color = mainColor;
		val = 0.5f;
		mainColor = this.renderer.material.color;
		mainColor.g = val;
		this.renderer.material.color = mainColor;
		val = 0.5f;
		mainColor = this.renderer.material.color;
		mainColor.b = val;
		this.renderer.material.color = mainColor;
	}

	public virtual void OnMouseExit()
	{
		// Leaving the button restores black, the same colour as when it is pressed.
		int val = 0;
		Color mainColor = this.renderer.material.color;
		mainColor.r = val;
		this.renderer.material.color = mainColor;
		val = 0;
		mainColor = this.renderer.material.color;
		mainColor.g = val;
		this.renderer.material.color = mainColor;
		val = 0;
		mainColor = this.renderer.material.color;
		mainColor.b = val;
		this.renderer.material.color = mainColor;
	}

	public virtual void Main()
	{

	}
}
