/*
 * Receives broadcasts from MessageController and turns the ones this object subscribes to into
 * SendMessage calls on its own GameObject. A listener registers in Start, and CheckMessage scans
 * the listeners array. On the first match, PassMessage uses the enum value's name as the method
 * name, so a component with a method named, for example, OnPathEnd receives it. AddListener and
 * RemoveListener rebuild the array. A second path compares arbitrary enums by their EnumToString
 * text against newListeners, which only AddNewListener fills.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MessageListener : MonoBehaviour
{
	/// <summary>
	/// The enum types that GetValue checks a value against.
	/// </summary>
	public Type[] enums;
	public Enum @event;
	public EventListener[] listeners;
	/// <summary>
	/// Private and filled only by AddNewListener; it stays null until then, and NewCheckMessage
	/// returns early while it is null.
	/// </summary>
	private Enum[] newListeners;
	
	public MessageListener()
	{
		enums = new Type[]{typeof(EventListener), typeof(QuestMessage)};
		@event = EventListener.OnPathEnd;
	}
	
	public virtual void Start()
	{
		MessageController.Controller.AddReciever(this);
	}
	
	public virtual void CheckMessage(EventListener e)
	{
		if (listeners == null)
		{
			return;
		}
		foreach (EventListener eve in listeners)
		{
			if (e == eve)
			{
				PassMessage(e);
				// Stops at the first match so that a duplicate subscription does not forward the
				// same event twice.
				break;
			}
		}
	}
	
	public virtual void CheckMessage(EventListener e, MonoBehaviour obj)
	{
		if (listeners == null)
		{
			return;
		}
		foreach (EventListener eve in listeners)
		{
			if (e == eve)
			{
				PassMessage(e, obj);
				break;
			}
		}
	}
	
	public virtual void NewCheckMessage(Enum message)
	{
		if (newListeners == null)
		{
			return;
		}
		foreach (Enum listener in newListeners)
		{
			// Comparing text avoids the boxed == between two Enum values, which compares
			// references and would not match equal values.
			if (MessageController.EnumToString(message) == MessageController.EnumToString(listener ))
			{
				print("match! a;sdjf;asldjf;aslkdfj;saljf;lasdjf;asdjf;");
				break;
			}
		}
	}

	
	public virtual void AddNewListener()
	{
		UnityScript.Lang.Array tmpArray = null;
		if (newListeners!=null) tmpArray = new UnityScript.Lang.Array(newListeners);
		else tmpArray = new UnityScript.Lang.Array();
		tmpArray.push(QuestMessage.questdone);
		// ToBuiltin builds a new typed array, so the field is replaced rather than grown in place.
		newListeners = (Enum[]) tmpArray.ToBuiltin(typeof(Enum));
		print(newListeners.Length);
		// Broadcasts the value just added, so a registered listener matches its own new entry.
		MessageController.Controller.NewSend(QuestMessage.questdone);
	}
	
	public virtual void PassMessage(EventListener e)
	{
		string message = Enum.GetName(typeof(EventListener), e);
		print("send "+message+" "+name);
		// With the default options, Unity logs an error if no component on this GameObject has a
		// method of that name.
		gameObject.SendMessage(message);
	}
	
	public virtual void PassMessage(EventListener e, MonoBehaviour obj)
	{
		string message = Enum.GetName(typeof(EventListener), e);
		print("send "+message+" "+name);
		gameObject.SendMessage(message, obj);
	}
	
	public virtual void AddListener(EventListener ev)
	{
		UnityScript.Lang.Array tmpArray = null;
		if (listeners!=null) tmpArray = new UnityScript.Lang.Array(listeners);
		else tmpArray = new UnityScript.Lang.Array();
		tmpArray.push(ev);
		listeners = (EventListener[]) tmpArray.ToBuiltin(typeof(EventListener));
	}
	
	/// <summary>
	/// index is a position in listeners; listeners must not be null.
	/// </summary>
	public virtual void RemoveListener(int index)
	{
		UnityScript.Lang.Array tmpArray = new UnityScript.Lang.Array(listeners);
		// The later entries shift down, so removing index 1 from [A, B, C] leaves [A, C].
		tmpArray.RemoveAt(index);
		listeners = (EventListener[]) tmpArray.ToBuiltin(typeof(EventListener));
	}
	
	/// <summary>
	/// Only logs when the value's type is one of the entries in enums.
	/// </summary>
	public virtual void GetValue(Enum val)
	{
		foreach (Type e in enums)
		{
			if (RuntimeServices.EqualityOperator(e, val.GetType()))
			print("found it");
		}
	}
	
	public virtual void Main()
	{
	}
}
