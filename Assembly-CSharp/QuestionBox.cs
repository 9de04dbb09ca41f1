/*
 * A DialogBox that also makes sure it has a trigger BoxCollider, so mouse clicks reach
 * OnMouseDown, which prints the shown text.
 */
using UnityEngine;

public class QuestionBox : DialogBox {
	
  	public void ShowQuestion(string text) {
		ShowDialog(text);
		BoxCollider trigger = (BoxCollider)GetComponent(typeof(BoxCollider));
		
		if(!trigger)
			trigger = (BoxCollider)gameObject.AddComponent(typeof(BoxCollider));
			
		// Set even on an existing collider, so a solid one becomes a trigger.
		trigger.isTrigger = true;
	}
		

	public void OnMouseDown () {
		print(textMesh.text);	

	}
}
