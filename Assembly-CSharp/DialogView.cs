/*
 * Runs a conversation: it opens the dialog window, shows the speech in the DialogBox, and turns
 * the camera toward the speaker. It also switches between the Next and Close buttons as DialogBox
 * reports progress. CloseDialogClicked advances pages until none remain. It then packs the trade
 * flag, the dialog and the last text into a CloseDialogInfo for the caller.
 */
using System;
using UnityEngine;

public class DialogView : MonoBehaviour {

	public DialogBox dialogBox;
	
	public GUIObject dialogBG;

	public CharacterDialog activeDialog;
	
	public bool tradeOnClose;
	public bool showQuestOnClose;
	
	public GameObject nextButton;
	public GameObject closeButton;
	
	public UnityScript.Lang.Array dialogArray = new UnityScript.Lang.Array();
		
	// Use this for initialization
	public void Start () {
		dialogBox.TurnOff();
		nextButton.active = false;
		closeButton.active = false;
	}
	
	public void InitiateDialog (CharacterScript character) {
        
       	// Stops here if the window refuses to open, leaving activeDialog and the camera unchanged.
       	if(!GUIController.Controller.OpenDialogWindow())
			return;

		activeDialog = character.GetDialog();
        
        var currentQuest = GameController.Controller.questController.activeQuest;

        // If the character's dialog is the quest already in progress, the reminder is shown
        // instead of the full speech.
        if(currentQuest == activeDialog)
            dialogBox.ShowDialog(activeDialog.GetReminder());
        else
            dialogBox.ShowDialog(activeDialog.GetSpeech());

        CameraController.Controller.DialogOpen(character.transform);
	
		GoogleAnalytics.TrackEvent("Talk to character", character.name, Time.realtimeSinceStartup.ToString());
	}
	
	/// <summary>
	/// Unlike the character overload, this one proceeds whatever OpenDialogWindow returns, and it
	/// records whether closing should lead to trading.
	/// </summary>
	public void InitiateDialog (CharacterDialog dialog, bool trade) {

		GUIController.Controller.OpenDialogWindow();
        
		tradeOnClose = trade; 
		activeDialog = dialog;
		
		dialogBox.ShowDialog(dialog.speech);
		
		
		CameraController.Controller.DialogOpen(dialog.transform);
	}
	
	public CloseDialogInfo CloseDialogClicked() {
		// A true result means another page is now visible, so null is returned and the
		// conversation stays open.
		if(dialogBox.NextText())
        	; //do nothing because the dialog box shows next dialog part  
		else {
			CloseDialogInfo cdi = new CloseDialogInfo();
			
			cdi.trade = tradeOnClose;
			cdi.dialog = activeDialog;
			// NextText leaves the text unchanged when it runs out of pages, so this is the last
			// page the player saw.
			cdi.tutCheckText = dialogBox.textMesh.text;
			
			// Reset so a later dialog only trades if its own InitiateDialog sets the flag.
			tradeOnClose = false;
			
			nextButton.active = false;
			closeButton.active = false;
			
			return cdi;
		}
		
		return null;
	}
	
	public void ActivateNextButton() {
		nextButton.active = true;
		closeButton.active = false;		
	}
	
	public void ActivateCloseButton() {
		print("close active");
		nextButton.active = false;
		closeButton.active = true;
		
	}

}
