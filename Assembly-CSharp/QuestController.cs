/*
 * Tracks the active quest and applies each finished quest's consequences according to the overall
 * game stage. Awake indexes every CharacterScript in the scene by name, and the stage logic later
 * looks up "Father", "Mother" or the dialog's name in that table. QuestAssigned records the active
 * quest. QuestComplete pays the reward, then advances the intro, the character stage or the final
 * stage, updating GameController.gameCondition and the GUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestController : MonoBehaviour {

	public Hashtable characters;

    private bool[] charQuests;

    public CharacterDialog activeQuest;
 
	/// <summary>
	/// Seven flags, indexed by the int value of characterQuest.
	/// </summary>
	public QuestController () {
		characters = new Hashtable();
        charQuests = new bool[] {false, false, false, false, false, false, false};
	}
	
	public void Awake () {
		foreach(CharacterScript cs in FindObjectsOfType(typeof(CharacterScript))){
			// Keyed by GameObject name, so two characters with the same name overwrite each other.
			characters[cs.name] = cs;
		}
	}
	
    public void QuestAssigned(CharacterDialog d) {
        activeQuest = d;
        GUIController.Controller.inventoryView.charChecklist.QuestAssigned(d.gameObject.name);
    }

	/// <summary>
	/// As an iterator, this runs only when started with StartCoroutine; a plain call does nothing.
	/// </summary>
	public IEnumerator QuestComplete (CharacterDialog d) {

		GoogleAnalytics.TrackEvent("Quest Complete", d.questDescription, Time.realtimeSinceStartup.ToString());
		
		// Both the cash and the questsComplete counter are skipped when the reward is zero or
		// negative.
		if(d.cashReward > 0) {
			GameController.Controller.AddCash(d.cashReward);
			DatabaseInfo.Info.questsComplete++;
		}
		
		GUIController.Controller.journalView.FinishQuest();
		
		if(d.dialogCondition.overallStage == OverallStage.Intro) {
			if(d.dialogCondition.introStage == IntroStage.FatherIntro) {
				// All characters fall back to Default first, so only Father and Mother keep
				// special states afterward.
				foreach(CharacterScript c in characters.Values)
					c.SetCurrentDialogState(DialogState.Default);
					
				((CharacterScript)characters["Father"]).SetCurrentDialogState(DialogState.PostQuest);
				((CharacterScript)characters["Mother"]).SetCurrentDialogState(DialogState.HasQuest);
				
                GameController.gameCondition.introStage = IntroStage.FatherToMother;
			}

			// Tested against the finished dialog's own condition, not the global stage set just
			// above.
			if(d.dialogCondition.introStage == IntroStage.FatherToMother) {
		        GUIController.Controller.metaGUIView.StartCoroutine(GUIController.Controller.metaGUIView.NewQuest("Find your mother in the kitchen"));
				GameController.gameCondition.introStage = IntroStage.FatherToMother;
                GameController.Controller.blockPaths.StepFour();
			}
			
			// The end of the intro is recognized from the speech text. It opens the paths further
			// and moves the game to the free Character stage.
			if(d.speech.Contains("use your help")) {
                GameController.Controller.blockPaths.StepSix();

				SetDefaultQuest();
				
                GUIController.Controller.metaGUIView.StartCoroutine(
                    GUIController.Controller.metaGUIView.ShowCurrentQuest());
			}

		}
		else if(d.dialogCondition.overallStage == OverallStage.Character) {

            // When no quest was assigned, the finished character's current dialog stands in,
            // looked up by d.name.
            if(!activeQuest)
                activeQuest =
                    ((CharacterScript)characters[d.name]).GetDialog();

            activeQuest.questFinished = true;
            // characterQuest must map to 0–6; any other value throws IndexOutOfRangeException.
            charQuests[(int)activeQuest.characterQuest] = true;

            GUIController.Controller.inventoryView.charChecklist.QuestComplete(d.name);
            
            GUIController.Controller.metaGUIView.StartCoroutine(
                GUIController.Controller.metaGUIView.HideCurrentQuest());

            if(GUIController.Controller.inventoryView.charChecklist
                .CharacterQuestsFinished()) {


                // Waits for the completion message to finish before the final phase starts.
                yield return
                    GUIController.Controller.metaGUIView.StartCoroutine(
                        GUIController.Controller.metaGUIView.CharacterQuestsComplete());

                GameController.Controller.StartCoroutine(
                    GameController.Controller.FinalPhase());
            }
            else {
                GUIController.Controller.metaGUIView.StartCoroutine(
                    GUIController.Controller.metaGUIView.CompleteQuestMessage());

                SetDefaultQuest();
            }

            foreach(bool b in charQuests)
                Debug.LogWarning(b);
        }
		else if(d.dialogCondition.overallStage == OverallStage.Final) {

            if(d.dialogCondition.finalStage == FinalStage.BuyChocolates) {

                // GameObject.Find matches by exact name; if no such object exists, GetComponent
                // throws NullReferenceException.
                InventoryItem rPackage = 
                    (InventoryItem)GameObject.Find("remittance package").GetComponent(typeof(InventoryItem));

                GUIController.Controller.inventoryView.AddItem(rPackage);

				GameController.gameCondition.finalStage = FinalStage.PackageToUncle;
                // All cash is consumed when the package is handed over.
                GameController.cashCount = 0;
                GUIController.Controller.UpdateCashCount();
			}

			if(d.dialogCondition.finalStage == FinalStage.PackageToUncle) 
				GameController.Controller.StartCoroutine(GameController.Controller.FinalCutscene());
		}

    }

    public void SetDefaultQuest() {
		GameController.gameCondition.overallStage = OverallStage.Character;
		GameController.gameCondition.characterStage = CharacterStage.Free;
    }

    /// <summary>
    /// Always returns false; QuestComplete checks completion through the inventory checklist.
    /// </summary>
    public bool CharQuestsDone() {
        return false;
    }
}
