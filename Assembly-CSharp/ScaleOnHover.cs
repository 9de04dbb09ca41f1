using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grows the object to 110% of its starting scale on mouse hover and shrinks it back on exit.
/// </summary>
public class ScaleOnHover : MonoBehaviour {

	public Vector3 defaultScale;
	
	// Use this for initialization
	public void Start () {
		defaultScale = transform.localScale;
	}
	
	public void OnMouseEnter () {
		// String-based StopCoroutine only stops coroutines started by name, which is why both are
		// started with strings here.
		StopCoroutine("ScaleDown");
		StartCoroutine("ScaleUp");
	}
	
	public void OnMouseExit() {
		StopCoroutine("ScaleUp");
		StartCoroutine("ScaleDown");		
	}
	
	public IEnumerator ScaleUp () {
		float ct = 0.0f;
		while(ct < 0.1f) {
			// Lerps from the current scale, not the start, so it eases in. Since ct/0.1 stays
			// below 1 inside the loop, it ends near the target, not exactly on it.
			transform.localScale = Vector3.Lerp(transform.localScale, defaultScale * 1.1f, ct/0.1f);
			yield return null;
			ct += Time.deltaTime;
		}
	}
	
	public IEnumerator ScaleDown () {
		float ct = 0.0f;
		// Shrinking takes twice as long as growing.
		while(ct < 0.2f) {
			transform.localScale = Vector3.Lerp(transform.localScale, defaultScale, ct/0.2f);
			yield return null;
			ct += Time.deltaTime;
		}		
	}
	
}
