/*
 * Reports play-session timings to a web endpoint. Awake publishes the instance as the static Info
 * and builds playID from the current tick count and a random number from 0 to 4999. Start posts
 * once, and each Set method stores the whole seconds since startup in its field before posting
 * again; every post carries all fields, with unset ones sent as 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DatabaseInfo : MonoBehaviour
{
	public int startTime;
	public int charQuestTime;
	public int trainArriveTime;
	public int trainLeaveTime;
	public int questsComplete;
	public int artifactsFound;
	private string playID;
	public static DatabaseInfo Info;
	
	public virtual void Awake ()
	{
		Info = this;
		playID = DateTime.Now.Ticks.ToString() + " " + UnityEngine.Random.Range(0,5000).ToString();
	}
	
	public virtual void Start ()
	{
		StartCoroutine(SendInfo());
	}
	
	/// <summary>
	/// The artifact count is read and quitTime is stamped at send time, and the server's reply text
	/// is logged as a warning.
	/// </summary>
	public virtual IEnumerator SendInfo ()
	{
		artifactsFound = GameController.Controller.GetArtifactCount();
		string url = "http://stats.example/FILES/PROJECTS/GOLD_MOUNTAIN/analytics.php?";
		WWWForm form = new WWWForm();
		form.AddField("playID", playID);
		form.AddField("startTime", startTime.ToString());
		form.AddField("charQuestTime", charQuestTime.ToString());
		form.AddField("trainArriveTime", trainArriveTime.ToString());
		form.AddField("trainLeaveTime", trainLeaveTime.ToString());
		form.AddField("quitTime", Time.realtimeSinceStartup.ToString());
		form.AddField("questsComplete", questsComplete.ToString());
		form.AddField("artifactsFound", artifactsFound.ToString());
		WWW www = new WWW(url, form);
		MonoBehaviour.print("sending info");
		yield return www;
		Debug.LogWarning(www.text);
	}
	
	public virtual void SetStartTime ()
	{
		// The cast truncates, so 83.9 seconds is stored as 83.
		startTime = (int) Time.realtimeSinceStartup;
		StartCoroutine(SendInfo());
	}
	
	public virtual void SetCharQuestTime ()
	{
		charQuestTime = (int) Time.realtimeSinceStartup;
		StartCoroutine(SendInfo());
	}
	
	public virtual void SetTrainArriveTime ()
	{
		trainArriveTime = (int) Time.realtimeSinceStartup;
		StartCoroutine(SendInfo());
	}
	
	public virtual void SetTrainLeaveTime ()
	{
		trainLeaveTime = (int) Time.realtimeSinceStartup;
		StartCoroutine(SendInfo());
	}
	
	public virtual void Main ()
	{
	}
}
