/*
 * Defines string tables of event names and a string-based listener. TutorialEvent and OtherEvent
 * declare their own static events fields, which hide BaseEvent.events rather than set it, so
 * BaseEvent.events stays null. MessageListenerTest registers with MessageControllerTest in Start.
 * It then forwards each message that matches an entry in listeners to its GameObject through
 * SendMessage, using the string as the method name.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BaseEvent
{
	public static string[] events;
}

[System.Serializable]
public class TutorialEvent : BaseEvent
{
	/// <summary>
	/// Read through TutorialEvent.events; BaseEvent.events is a separate field.
	/// </summary>
	public static string[] events = new string[]{"Tut1", "tut2"};
}

[System.Serializable]
public class OtherEvent : BaseEvent
{
	public static string[] events = new string[]{"testEvent", "testEventTwo"};
}


[System.Serializable]
public class MessageListenerTest : MonoBehaviour
{
	public string[] listeners;
	
	public virtual void Start()
	{
		MessageControllerTest.Controller.AddReciever(this);
	}
	
	/// <summary>
	/// listeners must be non-null before any message arrives, because it is iterated here without a
	/// check.
	/// </summary>
	public virtual void CheckMessage(string e)
	{
		foreach (string eve in listeners)
		{
			if (e == eve)
			{
				PassMessage(e);
				break;
			}
		}
	}
	
	public virtual void CheckMessage(string e, MonoBehaviour obj)
	{
		foreach (string eve in listeners)
		{
			print(eve+" "+e);
			if (e == eve)
			{
				PassMessage(e, obj);
				break;
			}
		}
	}
	
	public virtual void PassMessage(string e)
	{
		print("send "+e+" "+name);
		// The message string is the name of the method that Unity invokes on this GameObject.
		gameObject.SendMessage(e);
	}
	
	public virtual void PassMessage(string e, MonoBehaviour obj)
	{
		print("send "+e+" "+name);
		gameObject.SendMessage(e, obj);
	}
	
	public virtual void AddListener(string ev)
	{
		UnityScript.Lang.Array tmpArray = null;
		if (listeners!=null) tmpArray = new UnityScript.Lang.Array(listeners);
		else tmpArray = new UnityScript.Lang.Array();
		tmpArray.push(ev);
		listeners = (string[]) tmpArray.ToBuiltin(typeof(string));
	}
	
	public virtual void RemoveListener(int index)
	{
		// listeners must be non-null here; the later entries shift down by one.
		UnityScript.Lang.Array tmpArray = new UnityScript.Lang.Array(listeners);
		tmpArray.RemoveAt(index);
		listeners = (string[]) tmpArray.ToBuiltin(typeof(string));
	}
	
	public virtual void Main()
	{
	}
}
