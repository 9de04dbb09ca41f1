/*
 * TrackEvent makes the hosting web page run a _gaq.push event call with category, action, label
 * and value.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GoogleAnalytics : MonoBehaviour
{
	public static string category = "Gold Mountain";
	
	public static void TrackEvent ( string action, string  label, string val){
		Application.ExternalEval("_gaq.push(['_trackEvent', '" + category + "', '"+action+"', '"+label+"', '"+val+"'])");
	}
	
	public void Main ()
	{
	}
}
