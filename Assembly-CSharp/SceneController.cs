/*
 * RegisterLink appends ids to tempLink, creating the array on first use; duplicates are kept.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
	public UnityScript.Lang.Array tempLink;
	
	public void RegisterLink(int id){

		if(tempLink == null){
			
			tempLink = new UnityScript.Lang.Array();
			
		}
		
		tempLink.Push(id);
	}
	
	public void Start(){

	}
}
