/*
 * Acts as a scene-wide broadcaster of enum events. Awake publishes the instance in Controller, and
 * listeners register through AddReciever. Send forwards an EventListener value (optionally with
 * its sender) to every registered listener, and each listener filters it. NewSend does the same
 * for any enum through NewCheckMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MessageController : MonoBehaviour
{
	/// <summary>
	/// There is no duplicate check and no removal, so a listener added twice receives every message
	/// twice.
	/// </summary>
	private List<MessageListener> messageListeners = new List<MessageListener>();
	public static MessageController Controller;
	public UnityScript.Lang.Array eventTypes = new UnityScript.Lang.Array();
	
	public virtual void Awake()
	{
		// MessageListener.Start registers through this field, so it relies on this Awake having
		// run first.
		Controller = this;
	}
	
	public virtual void AddReciever(MessageListener reciever)
	{
		messageListeners.Add(reciever);
	}
	
	public virtual void Send(EventListener e)
	{
		// Blank is dropped here, so no listener ever sees it.
		if (e == EventListener.Blank)
		{
			return;
		}
		foreach (MessageListener reciever in messageListeners)
		{
			reciever.CheckMessage(e);
		}
	}
	
	public virtual void Send(EventListener e, MonoBehaviour mb)
	{
		if (e == EventListener.Blank)
		{
			return;
		}
		foreach (MessageListener reciever in messageListeners)
		{
			reciever.CheckMessage(e, mb);
		}
	}
	
	public virtual void NewSend(Enum e)
	{
		foreach (MessageListener reciever in messageListeners)
		{
			reciever.NewCheckMessage(e);
		}
	}

	public static string EnumToString(Enum e)
	{
		// Joins the enum type's full name and the value name with no separator, so values of
		// different enums that share a name still give different strings.
		return e.GetType()+e.ToString();
	}
	
	public virtual void Main()
	{
	}
}
