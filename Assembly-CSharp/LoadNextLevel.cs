/*
 * On click, plays the black-screen fade animation backwards from its last frame, waits three
 * seconds, then loads the scene with the next build index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class LoadNextLevel : MonoBehaviour
{
	public GameObject guiBlackScreen;

	public LoadNextLevel()
	{

	}

	public virtual IEnumerator OnMouseDown()
	{
		guiBlackScreen.animation["LoadPage_BlackScreenFade"].speed = -1;
		guiBlackScreen.animation["LoadPage_BlackScreenFade"].time = guiBlackScreen.animation["LoadPage_BlackScreenFade"].length;
		this.guiBlackScreen.animation.Play();
		yield return new WaitForSeconds(3);
		Application.LoadLevel(checked(Application.loadedLevel + 1));
	}

	public virtual void Main()
	{

	}
}
