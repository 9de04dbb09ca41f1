/*
 * Holds one quest or conversation option for a character. DoTrade broadcasts an OnTradeItem event
 * carrying this dialog, then moves it to the PostQuest state.
 */
using UnityEngine;

public class CharacterDialog : MonoBehaviour
{
	public DialogState dialogState;
	public string questDescription;
	public string speech = string.Empty;
	public string reminderSpeech = string.Empty;
	public GameObject wantedItem;
	public CharacterStage characterQuest;
	public float cashReward;
	public GameCondition dialogCondition;
	public bool questFinished;
	
	public string GetSpeech(){
		
		return speech;
		
	}
	
	public string GetReminder(){
		
		return reminderSpeech;
		
	}
	
	public void DoTrade(){
		
		MessageController.Controller.Send(EventListener.OnTradeItem, this);
		
		// Set after the send, so listeners still see the prior state.
		dialogState = DialogState.PostQuest;

	}
		
}
