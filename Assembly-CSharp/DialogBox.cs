/*
 * Shows dialog text one page at a time on a TextMesh, splitting the input on '&' into pages and
 * wrapping each page to lineLength. ShowDialog resets the page counter and shows the first page.
 * Each later NextText call shows the next page and tells the dialog view to offer Next or Close.
 * Once the pages run out, NextText hides the box.
 */
using System;
using UnityEngine;

public class DialogBox : MonoBehaviour {
   
	public int lineLength = 20;
    public TextMesh textMesh;
	
	UnityScript.Lang.Array textArray = new UnityScript.Lang.Array();
	
	int textCounter; //for traveling through the text array
	
	public void Awake () {
		textMesh = (TextMesh)GetComponent(typeof(TextMesh));
	}
	
  	public void ShowDialog(String text) {
		TurnOn();
		print(text);
		// Each '&' marks a page break, so "Hi&Bye" becomes two pages.
		textArray = new UnityScript.Lang.Array(text.Split("&"[0]));
        textCounter = 0;		
		NextText();
	}
	
	public void ShowDialog(String text, bool showClose) {
		TurnOn();
		textArray = new UnityScript.Lang.Array(text.Split("&"[0]));
        textCounter = 0;
        if(showClose)
            NextText();
        else {
		    // Shows page 0 without advancing textCounter or switching buttons, so the first
		    // NextText call shows page 0 again.
		    textMesh.text = CSUtil.Wrap(textArray[0] as String, lineLength);    
        }
	}
	
	public bool NextText () {
		if(textCounter < textArray.length) {
			textMesh.text = CSUtil.Wrap(textArray[textCounter] as String, lineLength);
			textCounter += 1;
			// After page k is shown the counter is k+1. With 3 pages, pages 0 and 1 get Next, page
			// 2 gets Close, and a fourth call turns the box off and returns false.
			if(textCounter < textArray.length) 
				GUIController.Controller.dialogView.ActivateNextButton();
			else
				GUIController.Controller.dialogView.ActivateCloseButton();
			return true;
		}
		else {
			TurnOff();
			return false;
		}
	}
	
	public void TurnOff () {
		gameObject.active = false;
	}
	
	public void TurnOn () {
		gameObject.active = true;
	}

}
