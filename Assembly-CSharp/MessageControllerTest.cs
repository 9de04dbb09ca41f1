/*
 * String-keyed twin of MessageController. Awake publishes the instance, and MessageListenerTest
 * instances register in Start. Each Send logs the message and hands the string, optionally with
 * its sender, to every registered listener for matching.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MessageControllerTest : MonoBehaviour
{
	private List<MessageListenerTest> messageListeners = new List<MessageListenerTest>();
	public static MessageControllerTest Controller;
	public UnityScript.Lang.Array eventTypes = new UnityScript.Lang.Array();
	
	public virtual void Awake()
	{
		Controller = this;
	}
	
	public virtual void AddReciever(MessageListenerTest reciever)
	{
		// Adds without a duplicate check, so a listener registered twice is called twice per
		// message.
		messageListeners.Add(reciever);
	}
	
	public virtual void Send(string e)
	{
		print("recieved message "+e);
		foreach (MessageListenerTest reciever in messageListeners)
		{
			reciever.CheckMessage(e);
		}
	}
	
	public virtual void Send(string e, MonoBehaviour mb)
	{
		print("recieved message from "+mb.name+" "+mb.gameObject.name);
		foreach (MessageListenerTest reciever in messageListeners)
		{
			reciever.CheckMessage(e, mb);
		}
	}
	
	public static string EnumToString(Enum e)
	{
		// Gives the type's full name immediately followed by the value name.
		return e.GetType()+e.ToString();
	}
	
	public virtual void Main()
	{
	}
}
