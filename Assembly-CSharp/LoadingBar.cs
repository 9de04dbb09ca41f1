/*
 * Each frame scales the bar's parent on x to the streaming progress of level 1, a value from 0 to
 * 1, so 0.4 shows a bar at 40 percent width.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class LoadingBar : MonoBehaviour
{
	public GameObject loadingBarFrame;
	public GameObject loadingBarParent;

	public GameObject loadingText;
	public GameObject clickToContinueText;

	public float percentLoaded;

	public LoadingBar()
	{

	}

	public virtual void Update()
	{
		this.percentLoaded = Application.GetStreamProgressForLevel(1);
		Vector3 loadingBarParentScale = this.loadingBarParent.transform.localScale;
		loadingBarParentScale.x = this.percentLoaded;
		this.loadingBarParent.transform.localScale = loadingBarParentScale;
		// Only an exact 1 counts as loaded. Then the bar and loading text are hidden and the
		// click-to-continue text is shown.
		if (this.percentLoaded == 1)
		{
			this.loadingBarFrame.active = false;
			this.loadingBarParent.SetActiveRecursively(false);
			this.loadingText.active = false;
			this.clickToContinueText.active = true;
		}
	}

	public virtual void Main()
	{

	}
}
