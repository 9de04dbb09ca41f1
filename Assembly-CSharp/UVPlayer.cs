/*
 * Runs PlayCoroutine again and again on the UVAnim on the same GameObject, calling it by name and
 * yielding on the result. done is never set, so the clip restarts for as long as the object
 * exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class UVPlayer : MonoBehaviour
{
	public UVPlayer()
	{

	}

	public virtual void Start()
	{
		this.StartCoroutine_Auto(this.PlayClip());
	}

	public virtual IEnumerator PlayClip()
	{
		bool done = default(bool);
		while (!done)
		{
			yield return global::UnityScript.Lang.UnityRuntimeServices.Invoke(((UVAnim)this.GetComponent(typeof(UVAnim))), "PlayCoroutine", new object[0], typeof(MonoBehaviour));
		}
	}

	public virtual void Main()
	{

	}
}
