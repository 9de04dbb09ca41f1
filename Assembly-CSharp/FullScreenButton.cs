/*
 * Toggles full-screen mode when the object is clicked, greying it while pressed and fading its
 * alpha as the pointer enters and leaves.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FullScreenButton : MonoBehaviour
{
	public bool fullScreenState;

	public IEnumerator OnMouseDown()
	{
		// Each channel is set through a copy because material.color returns a struct; 0.784 greys
		// the button while it is held.
		Color color = renderer.material.color;
		color.r = 0.784f;
		renderer.material.color = color;
		color = renderer.material.color;
		color.g = 0.784f;
		renderer.material.color = color;
		color = renderer.material.color;
		color.b = 0.784f;
		renderer.material.color = color;
		if (!fullScreenState)
		{
			// The short wait lets the pressed colour show before the window mode switches.
			yield return new WaitForSeconds(0.2f);
			Screen.fullScreen = !Screen.fullScreen;
			// Both branches flip Screen.fullScreen; fullScreenState just alternates with each
			// click.
			fullScreenState = true;
		}
		else if (fullScreenState)
		{
			yield return new WaitForSeconds(0.2f);
			Screen.fullScreen = !Screen.fullScreen;
			fullScreenState = false;
		}
	}

	public void OnMouseUp()
	{
		Color color = renderer.material.color;
		color.r = 1;
		renderer.material.color = color;
		color = renderer.material.color;
		color.g = 1;
		renderer.material.color = color;
		color = renderer.material.color;
		color.b = 1;
		renderer.material.color = color;
	}

	public void OnMouseEnter()
	{
		Color color = renderer.material.color;
		color.a = 1;
		renderer.material.color = color;
	}

	public void OnMouseExit()
	{
		Color color = renderer.material.color;
		// Half alpha while the pointer is away, full alpha while over it.
		color.a = 0.5f;
		renderer.material.color = color;
	}
}
