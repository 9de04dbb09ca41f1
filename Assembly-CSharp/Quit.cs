/*
 * Button that quits the application on release. It tints its material black when pressed or when
 * the pointer leaves, and mid-grey on hover and release.
 */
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
		// Each colour channel is read and written back in turn, and alpha keeps its value.
		Color mainColor = this.renderer.material.color;
		mainColor.r = 0;
		this.renderer.material.color = mainColor;
		mainColor = this.renderer.material.color;
		mainColor.g = 0;
		this.renderer.material.color = mainColor;
		mainColor = this.renderer.material.color;
		mainColor.b = 0;
		this.renderer.material.color = mainColor;
	}

	public virtual void OnMouseUp()
	{
		// Quit is requested first, and the colour reset below still runs in the same call.
		Application.Quit();
		Color mainColor = this.renderer.material.color;
		mainColor.r = 0.5f;
		this.renderer.material.color = mainColor;
		mainColor = this.renderer.material.color;
		mainColor.g = 0.5f;
		this.renderer.material.color = mainColor;
		mainColor = this.renderer.material.color;
		mainColor.b = 0.5f;
		this.renderer.material.color = mainColor;
	}

	public virtual void OnMouseEnter()
	{
		// Hover sets r, g and b to 0.5, the same grey that OnMouseUp restores after a press.
		Color mainColor = this.renderer.material.color;
		mainColor.r = 0.5f;
		this.renderer.material.color = mainColor;
		mainColor = this.renderer.material.color;
		mainColor.g = 0.5f;
		this.renderer.material.color = mainColor;
		mainColor = this.renderer.material.color;
		mainColor.b = 0.5f;
		this.renderer.material.color = mainColor;
	}

	public virtual void OnMouseExit()
	{
		// Leaving returns to black, the same as the pressed colour.
		Color mainColor = this.renderer.material.color;
		mainColor.r = 0;
		this.renderer.material.color = mainColor;
		mainColor = this.renderer.material.color;
		mainColor.g = 0;
		this.renderer.material.color = mainColor;
		mainColor = this.renderer.material.color;
		mainColor.b = 0;
		this.renderer.material.color = mainColor;
	}

	public virtual void Main()
	{

	}
}
