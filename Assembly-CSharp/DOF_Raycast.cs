/*
 * Each LateUpdate casts a ray forward from this object, moves dofTarget to any hit point and sets
 * focalSize on thisCamera's DepthOfField member to the last hit distance times 0.0013.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DOF_Raycast : MonoBehaviour
{
	public Transform dofTarget;
	public Camera thisCamera;
	private Ray ray;
	private RaycastHit rayHit;
	private Vector3 newPos;
	
	public virtual void LateUpdate ()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit)){
			rayHit = hit;
			dofTarget.position = rayHit.point;
		}
		// A miss keeps the previous hit's distance; a hit at 100 units gives 0.13.
		float forcedValue = rayHit.distance * .0013f;
		object value = UnityScript.Lang.UnityRuntimeServices.GetProperty(thisCamera, "DepthOfField");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(value, "focalSize", forcedValue);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {
			new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(thisCamera, "DepthOfField", value)
		});
	}
	
	public virtual void Main ()
	{
	}
}
