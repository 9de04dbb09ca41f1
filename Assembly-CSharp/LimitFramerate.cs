/*
 * Throttles the frame rate toward goalFPS by sleeping the main thread each Update, moving the
 * sleep length by one millisecond per frame.
 */
using System;
using UnityEngine;
using System.Threading;

[Serializable]
public class LimitFramerate : MonoBehaviour
{
	public int goalFPS;

	public float overflow;

	private int millisecondsToWait;

	public LimitFramerate()
	{
		this.goalFPS = 30;
	}

	public virtual void Update()
	{
		// With goalFPS 30 the target is 0.0333 s, so a 0.02 s frame leaves 0.0133 s and the wait
		// grows.
		this.overflow = 1F / this.goalFPS - Time.deltaTime;
		if (0 < this.overflow)
		{
			checked
			{
				this.millisecondsToWait++;
			}
		}
		else
		{
			checked
			{
				this.millisecondsToWait--;
			}
		}
		Thread.Sleep((int)Mathf.Clamp(this.millisecondsToWait, 0F, 1F / this.goalFPS * 1000F));
	}

	public virtual void Main()
	{

	}
}
