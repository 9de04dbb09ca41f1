/*
 * Adjusts quality from a frame count checked every updateInterval seconds. After repeated slow or
 * fast checks it sends DecreaseQuality or IncreaseQuality to this GameObject's components.
 */
using System;
using UnityEngine;

[Serializable]
public class ScaleQualitySettings : MonoBehaviour
{
	public float updateInterval;

	public float FPSCountsBeforeChanging;

	private int highFPSCounts;

	private int lowFPSCounts;

	private QualityLevel currentLevel;

	private int frames;

	private float fps;

	private int detailDistance;

	private int detailStep;

	public ScaleQualitySettings()
	{
		this.updateInterval = 1F;
		this.FPSCountsBeforeChanging = 5F;
	}

	public virtual void Start()
	{
		this.InvokeRepeating("CheckFPS", 0, this.updateInterval);
	}

	public virtual void Update()
	{
		checked
		{
			this.frames++;
		}
	}

	public virtual void CheckFPS()
	{
		// The frames counted since the last check are taken as fps; with the default 1 second
		// interval that is a per-second rate.
		this.fps = this.frames / 1F;
		this.frames = 0;
		if (this.fps < 10)
		{
			checked
			{
				this.lowFPSCounts++;
			}
		}
		if (this.fps > 20)
		{
			checked
			{
				this.highFPSCounts++;
			}
		}
		// With the default of 5, the sixth low check triggers a change even if the checks were not
		// consecutive. Both counters then reset, and detailStep tracks the net direction.
		if (this.lowFPSCounts > this.FPSCountsBeforeChanging)
		{
			this.gameObject.SendMessage("DecreaseQuality");
			this.lowFPSCounts = 0;
			this.highFPSCounts = 0;
			checked
			{
				this.detailStep--;
			}
		}
		else
		{
			if (this.highFPSCounts > this.FPSCountsBeforeChanging)
			{
				this.gameObject.SendMessage("IncreaseQuality");
				this.lowFPSCounts = 0;
				this.highFPSCounts = 0;
				checked
				{
					this.detailStep++;
				}
			}
		}
		// After two net decreases detailStep is -2, and the custom cursor gives way to the system
		// cursor.
		if (this.detailStep < -1)
		{
			GUIController.Controller.mouseCursor.UseNormalMouse();
		}
	}

	public virtual void Main()
	{

	}
}
