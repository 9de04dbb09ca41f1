/*
 * Component with empty Update and Main bodies, so attaching it adds no behaviour.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class TutScript : MonoBehaviour
{
	public TutScript()
	{

	}

	public virtual void Update()
	{

	}

	public virtual void Main()
	{

	}
}
