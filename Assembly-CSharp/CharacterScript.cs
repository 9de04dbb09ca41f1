using UnityEngine;
using System.Collections;

public class CharacterScript : MonoBehaviour
{
	public CharacterDialog[] dialogs;
	
	private bool mouseDown;
	private CharacterDialog currentDialog;
	private ArrayList characterInventory = new ArrayList();
	private bool visible;
	private Transform mainCamTransform;
	
	public void Awake () {
		
		// The inspector list is replaced by every CharacterDialog on this object in component
		// order, and that order decides which match wins in GetDialog. A HighlightObject and a
		// main camera are required.
		dialogs = GetComponents<CharacterDialog>();
		
		this.GetComponent<HighlightObject>().itemType = ActionItem.character;
		mainCamTransform = Camera.main.transform;
			
	}
	
	public void Update(){
	
		if(visible){
		
		Vector3 cam = mainCamTransform.position;
		
		// The camera's local bearing plus 90 degrees leaves local -X facing the camera. This runs
		// only while visible.
		Vector3 vecTo = transform.InverseTransformPoint(cam);
		float angToTurn = Mathf.Atan2(vecTo.x, vecTo.z) * Mathf.Rad2Deg;
		transform.Rotate(0, angToTurn + 90, 0);
		}
	}
	
	public void OnMouseDown () {
		
		mouseDown = true;
		
	}
	
	public void OnMouseUp () {
		
		// The dialog opens only when the collider passes the mouse check within
		// maxInteractionDistance.
		if(CSUtil.ColliderMouseCheck(this.collider, GameController.Controller.maxInteractionDistance, GameController.PlayerCamera)){
			
			GUIController.Controller.OpenCharacterDialog(this);
			
		}
	}
		
	//return current dialog from current stage and quest and potentially npc
	public CharacterDialog GetDialog() {
		
		// In Intro the first dialog whose condition matches wins.
		if(GameController.gameCondition.overallStage == OverallStage.Intro)
		{	
			foreach(CharacterDialog dialog in dialogs){
				
				if (dialog.dialogCondition.Matches(GameController.gameCondition))
				{	
					return dialog;
				}
				
			}
			
		}
		//if we are in Character state always check for active quests first, then look for relevent default
		else if(GameController.gameCondition.overallStage == OverallStage.Character)
		{
			//quest checking
			if(GameController.gameCondition.characterStage == CharacterStage.Free){
				
				//look for active quests first
				foreach(CharacterDialog dialog in dialogs){
				
					// In the Free stage the search goes through unfinished quests, then post-quest
					// dialogs, then defaults, each needing a matching condition. If none match, it
					// falls through to null.
					if (dialog.dialogState == DialogState.HasQuest && !dialog.questFinished && dialog.dialogCondition.Matches(GameController.gameCondition))
						{	
						return dialog;
						}
				}
				
				//if no quests looks for post quest dialog
				foreach(CharacterDialog dialog in dialogs){
				
					if (dialog.dialogState == DialogState.PostQuest && dialog.dialogCondition.Matches(GameController.gameCondition))
						{	
						return dialog;
						}
				}
				
				foreach(CharacterDialog dialog in dialogs){
					
					if (dialog.dialogState == DialogState.Default && dialog.dialogCondition.Matches(GameController.gameCondition))
						{	
						return dialog;
						}
				}
				
			}
			
			// Outside Free, the first matching dialog wins. After that comes the quest for the
			// current stage, then the first default in component order, whatever its condition.
			if(GameController.gameCondition.characterStage != CharacterStage.Free)
			{
				
				//find first dialog that matches the state
				foreach(CharacterDialog dialog in dialogs){
				
					if (dialog.dialogCondition.Matches(GameController.gameCondition))
						{	
						return dialog;
						}
				}
				//if none found, supply char quest assign
				foreach(CharacterDialog dialog in dialogs){
				
					if (dialog.dialogState == DialogState.HasQuest && dialog.characterQuest == GameController.gameCondition.characterStage)
						{	
						return dialog;
						}
				}
				//still none? drop to a random default dialog
				foreach(CharacterDialog dialog in dialogs){
				
					if (dialog.dialogState == DialogState.Default)
						{	
						return dialog;
						}
				}
				
			}
		}
		else if(GameController.gameCondition.overallStage == OverallStage.Final)
		{
			//find first dialog that matches the state
			foreach(CharacterDialog dialog in dialogs){
			
				// In Final, the first matching dialog wins. After that comes the chocolate-buying
				// dialog, then any post-quest dialog, then a default set for the Character and
				// Free stages.
				if (dialog.dialogCondition.Matches(GameController.gameCondition))
					{	
					return dialog;
					}
			}
			
			//supply buy quest
			foreach(CharacterDialog dialog in dialogs){
			
				if (dialog.dialogCondition.overallStage == OverallStage.Final && dialog.dialogCondition.finalStage == FinalStage.BuyChocolates)
					{	
					return dialog;
					}
			}
			
				//if nothing found, drop post quest if have it
			foreach(CharacterDialog dialog in dialogs){
			
				if (dialog.dialogState == DialogState.PostQuest)
					{	
					return dialog;
					}
			}
			
			//still none? drop to a random intro default dialog
			foreach(CharacterDialog dialog in dialogs){
			
				if (dialog.dialogState == DialogState.Default 
					&& dialog.dialogCondition.overallStage == OverallStage.Character
					&& dialog.dialogCondition.characterStage == CharacterStage.Free)
					{	
					return dialog;
					}
			}
		}
		// Null is returned when no stage rule finds a dialog, for example in the Free stage with
		// nothing matching.
		return null;
	}
	
	/// <summary>
	/// Sets the state of the dialog the character offers now; without one nothing changes.
	/// </summary>
	public void SetCurrentDialogState(DialogState state){
		
		currentDialog = GetDialog();
		
		if(currentDialog)
			currentDialog.dialogState = state;
	}
	
	/// <summary>
	/// Matches by GameObject name, and the first dialog wanting the item wins. Dialogs without a
	/// wantedItem are skipped, and null means no dialog wants it.
	/// </summary>
	public CharacterDialog EvaluateItem(InventoryItem item){
		
		foreach(CharacterDialog dialog in dialogs){
			
			if(dialog.wantedItem && dialog.wantedItem.name == item.name){
		
				return dialog;
			}
			
		}
		
		Debug.LogWarning("item not wanted");
		return null;
	}
	
	/// <summary>
	/// In the editor the scene view camera also counts, so facing updates can run while the object
	/// is shown only there.
	/// </summary>
	public void OnBecameVisible () {
		
	visible = true;
	
	}

	public void OnBecameInvisible () {

	visible = false; 
	
	}
	
}
