/*
 * Routes player-facing UI events to the inventory, dialog, journal, tutorial, title and meta
 * views, and tracks the interface's current mode in the single uiState field. Hover calls set the
 * cursor and a label whose destination depends on that mode. OpenMenu, OpenInspection,
 * OpenDialogWindow and their closing counterparts switch the mode and slide panels on or off.
 * Awake publishes the instance through the static Controller field, which this class itself also
 * uses. Several methods are coroutines that wait for a view's animation before changing state, so
 * they must be run with StartCoroutine to have any effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class GUIController : MonoBehaviour
{
	public InventoryView inventoryView;

	public DialogView dialogView;

	public MetaGUIView metaGUIView;

	public JournalView journalView;

	public TutorialView tutorialView;

	public TitleView titleScreenView;

	public MouseScript mouseCursor;

	public DialogBox actionLabel;

	public GUIObject actionTextGUIObject;
	
	/// <summary>
	/// Set when a newly found item is inspected, so CloseInspection makes the journal menu button
	/// play its alert.
	/// </summary>
	private bool menuAlertOnCloseInspection;

	public AudioClip foundAllArtifactsSound;

	/// <summary>
	/// The current interaction mode. ShowActionLabel branches on it, and the open and close methods
	/// keep it updated.
	/// </summary>
	private UIState uiState;

	/// <summary>
	/// Set by OpenDialogWindow and cleared only at the end of a CloseDialog that actually closes
	/// the conversation.
	/// </summary>
	private bool dialogIsOpen;

	/// <summary>
	/// True while the dialog closing animations run, so ShowActionLabel ignores hovers during that
	/// time.
	/// </summary>
	private bool suspendHighlight;

	/// <summary>
	/// Makes StartGame launch the start sequence at most once.
	/// </summary>
	private bool startFlag;

	public static GUIController Controller;

	/// <summary>
	/// Records whether the current inspection was opened from the menu.
	/// </summary>
	private bool reOpenMenu;

	/// <summary>
	/// Makes the all-artifacts congratulation appear only once per controller.
	/// </summary>
	private bool collectedAllArtifactsMessage;

	public virtual void Awake()
	{
		// Assigned in Awake so the instance is reachable through Controller before any Start
		// method runs.
		GUIController.Controller = this;
		// Starts the label surfaces off screen with a Normal cursor. The journalView message
		// references must already be assigned here.
		HideActionLabel();
	}

	public virtual void StartGame()
	{
		if (!this.startFlag)
		{
			// The sequence runs on GameController's behaviour rather than on this one.
			GameController.Controller.StartCoroutine_Auto(GameController.Controller.StartGameSequence());
		}
		this.startFlag = true;
	}

	public virtual void ShowActionLabel(GameObject @object, ActionItem action, string detail)
	{
		// Hovers are ignored while a dialog is closing, while the journal menu is moving, or while
		// an item is inspected. The menuMoving property is read by name at runtime.
		if (this.suspendHighlight || RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this.journalView, "menuMoving")) || this.inventoryView.inspectedItem)
		{
			return;
		}
		string labelText = null;
		CursorState cursor = default(CursorState);
		// Each action kind picks a cursor and a label text. If no kind matches, the cursor keeps
		// its default value and the label stays null.
		if (action == ActionItem.arrow)
		{
			cursor = CursorState.Button;
			// An arrow hover needs an active node button. Without one, the call logs a warning and
			// returns without touching the cursor.
			if (this.metaGUIView.GetActiveNodeButton())
			{
				labelText = this.metaGUIView.GetActiveNodeButton().nodeDescription;
				print(this.metaGUIView.GetActiveNodeButton().nodeDescription);
			}
			else
			{
				Debug.LogWarning("no active button in metaGUIView");
				return;
			}
		}
		if (action == ActionItem.collectable)
		{
			cursor = CursorState.CollectableOpen;
			labelText = RuntimeServices.op_Addition("Pick up ", detail);
		}
		if (action == ActionItem.inventory)
		{
			cursor = CursorState.CollectableOpen;
			labelText = RuntimeServices.op_Addition("Examine ", detail);
		}
		if (action == ActionItem.character)
		{
			cursor = CursorState.Character;
			// While an item is being dragged onto a character, the label offers to give it instead
			// of to talk.
			if (this.inventoryView.GetDraggingItem())
			{
				print(RuntimeServices.op_Addition("dragging item: ", this.inventoryView.GetDraggingItem()));
				labelText = RuntimeServices.op_Addition("Give to ", detail);
			}
			else
			{
				labelText = RuntimeServices.op_Addition("Talk to ", detail);
			}
		}
		if (action == ActionItem.artifact)
		{
			cursor = CursorState.Artifact;
			// An artifact is named if it lies below y = -10 or is already collected. For example,
			// an uncollected artifact at y = -12 reads "Examine " plus detail, while one at y = 0
			// reads "Unknown Artifact".
			if (@object.transform.position.y < -10 || ((Artifact)@object.GetComponent(typeof(Artifact))).collected)
			{
				labelText = RuntimeServices.op_Addition("Examine ", detail);
			}
			else
			{
				labelText = "Unknown Artifact";
			}
		}
		// In menu mode, only objects at y <= -10 get a label, and that label goes to a journal
		// mouse-over message. Any other object returns early with the cursor unchanged.
		if (this.uiState == UIState.Menu)
		{
			if (!(@object.transform.position.y <= -10))
			{
				return;
			}
			if (action == ActionItem.artifact)
			{
				print(@object.name);
				this.journalView.artifactMouseOverMessage.text = labelText;
				((GUIObject)this.journalView.artifactMouseOverMessage.GetComponent(typeof(GUIObject))).StartCoroutine_Auto(((GUIObject)this.journalView.artifactMouseOverMessage.GetComponent(typeof(GUIObject))).OnScreen());
			}
			if (action == ActionItem.inventory)
			{
				this.journalView.inventoryMouseOverMessage.text = labelText;
				((GUIObject)this.journalView.inventoryMouseOverMessage.GetComponent(typeof(GUIObject))).StartCoroutine_Auto(((GUIObject)this.journalView.inventoryMouseOverMessage.GetComponent(typeof(GUIObject))).OnScreen());
			}
			// A Look cursor is shown as Normal while the menu is open.
			if (cursor == CursorState.Look)
			{
				cursor = CursorState.Normal;
			}
			this.mouseCursor.cursorState = cursor;
		}
		else if (this.uiState == UIState.Dialog)
		{
			// During a dialog, only the arrow button cursor is applied, and no label is shown.
			if (cursor == CursorState.Button)
			{
				this.mouseCursor.cursorState = cursor;
			}
		}
		else
		{
			// In any other mode, the floating action label is filled and slid on screen.
			this.actionLabel.ShowDialog(labelText, false);
			this.actionTextGUIObject.StartCoroutine_Auto(this.actionTextGUIObject.OnScreen());
			this.mouseCursor.cursorState = cursor;
		}
	}

	public virtual void HideActionLabel()
	{
		// Slides all three label surfaces off and resets the cursor, whichever mode showed them.
		this.actionTextGUIObject.StartCoroutine_Auto(this.actionTextGUIObject.OffScreen());
		((GUIObject)this.journalView.inventoryMouseOverMessage.GetComponent(typeof(GUIObject))).StartCoroutine_Auto(((GUIObject)this.journalView.inventoryMouseOverMessage.GetComponent(typeof(GUIObject))).OffScreen());
		((GUIObject)this.journalView.artifactMouseOverMessage.GetComponent(typeof(GUIObject))).StartCoroutine_Auto(((GUIObject)this.journalView.artifactMouseOverMessage.GetComponent(typeof(GUIObject))).OffScreen());
		this.mouseCursor.cursorState = CursorState.Normal;
	}

	public virtual void UpdateCashCount()
	{
		this.inventoryView.UpdateCash();
	}

	public virtual IEnumerator OpenMenu()
	{
		this.tutorialView.StartCoroutine_Auto(this.tutorialView.HideTut());
		// Toggles on the journal's menuState. uiState changes only after the journal animation has
		// finished.
		if (this.journalView.menuState)
		{
			this.metaGUIView.OnHideBG();
			yield return this.journalView.StartCoroutine_Auto(this.journalView.CloseMenu());
			this.uiState = UIState.FreeLook;
		}
		else
		{
			this.metaGUIView.OnShowBG();
			yield return this.journalView.StartCoroutine_Auto(this.journalView.OpenMenu());
			this.uiState = UIState.Menu;
		}
	}

	public virtual IEnumerator OpenInspection(InventoryItem item, bool openedFromMenu, bool newItem)
	{
		print("checkUUIState");
		// A second request while an item is already inspected is logged and ignored.
		if (this.uiState == UIState.InspectingItem)
		{
			Debug.LogWarning(RuntimeServices.op_Addition("Rejecting open item: item already being inspected : ", item.name));
		}
		else
		{
			// Reset first so an alert left over from an earlier item is not replayed when this one
			// closes; a rejected request keeps the open item's alert.
			this.menuAlertOnCloseInspection = false;
			this.uiState = UIState.InspectingItem;
			this.tutorialView.StartCoroutine_Auto(this.tutorialView.HideTut());
			// A new item first gets the count message and a further 0.5 s wait. It is then moved
			// to layer 0 before zooming.
			if (newItem)
			{
				this.menuAlertOnCloseInspection = true;
				yield return this.metaGUIView.StartCoroutine_Auto(this.metaGUIView.ShowArtifactMessage(RuntimeServices.op_Addition(RuntimeServices.op_Addition("New artifact found!\n", GameController.artifactCount), " of 35 artifacts discovered!")));
				yield return new WaitForSeconds(0.5f);
				CSUtil.MoveToLayer(item.gameObject.transform, 0);
			}
			this.reOpenMenu = openedFromMenu;
			// An artifact opened outside the menu is zoomed as the journal's copy, looked up by
			// name, instead of the world object.
			if (RuntimeServices.EqualityOperator(item.GetType(), typeof(Artifact)) && !openedFromMenu)
			{
				InventoryItem journalArtifact = (Artifact)this.journalView.GetJournalArtifact(item.name).GetComponent(typeof(Artifact));
				this.inventoryView.StartCoroutine_Auto(this.inventoryView.ZoomItem(journalArtifact));
			}
			else
			{
				this.inventoryView.StartCoroutine_Auto(this.inventoryView.ZoomItem(item));
			}
		}
	}

	public virtual IEnumerator CloseInspection()
	{
		// Needs inspectedItem to be set. Its name reaches the tutorial check before CloseItem
		// runs.
		this.CheckTutorial(this.inventoryView.inspectedItem.gameObject.name);
		this.inventoryView.CloseItem();
		this.inventoryView.inspectionBG.StartCoroutine_Auto(this.inventoryView.inspectionBG.OffScreen());
		this.uiState = UIState.FreeLook;
		// When artifactCount reaches 35, the congratulation shows for 4 seconds, and only the
		// first time.
		if (GameController.artifactCount == 35 && !this.collectedAllArtifactsMessage)
		{
			this.metaGUIView.artifactText.text = "Congratulations!\nYou've found all the artifacts!";
			this.metaGUIView.artifactMessageGUIObject.StartCoroutine_Auto(this.metaGUIView.artifactMessageGUIObject.OnScreen());
			yield return new WaitForSeconds(4f);
			this.metaGUIView.artifactMessageGUIObject.StartCoroutine_Auto(this.metaGUIView.artifactMessageGUIObject.OffScreen());
			this.collectedAllArtifactsMessage = true;
		}
		// Quest or tutorial help returns only if the journal menu is closed.
		if (!this.journalView.menuState)
		{
			this.ShowHelpText();
		}
		if (this.menuAlertOnCloseInspection)
		{
			this.journalView.menuButton.StartCoroutine_Auto(this.journalView.menuButton.MenuAlert());
		}
	}

	public virtual bool OpenDialogWindow()
	{
		bool result;
		// Returns false and changes nothing if a dialog is already open. BlockPath does not check
		// the result.
		if (this.uiState == UIState.Dialog)
		{
			Debug.LogWarning("dialog window already open - not opening a new one");
			result = false;
		}
		else
		{
			this.uiState = UIState.Dialog;
			this.tutorialView.StartCoroutine_Auto(this.tutorialView.HideTut());
			this.metaGUIView.StartCoroutine_Auto(this.metaGUIView.HideCurrentQuest());
			this.journalView.hideMenuState.StartCoroutine_Auto(this.journalView.hideMenuState.OffScreen());
			this.dialogView.dialogBG.StartCoroutine_Auto(this.dialogView.dialogBG.OnScreen());
			this.dialogIsOpen = true;
			result = true;
		}
		return result;
	}

	public virtual IEnumerator CloseDialog()
	{
		// A null result means the conversation continues, so none of the closing steps run.
		CloseDialogInfo closeDialogHelper = this.dialogView.CloseDialogClicked();
		if (closeDialogHelper != null)
		{
			// Highlighting stays suspended until both the dialog background and the menu button
			// have finished sliding.
			this.suspendHighlight = true;
			GUIController.Controller.CheckTutorial(closeDialogHelper.tutCheckText);
			CameraController.Controller.DialogClosed();
			yield return this.dialogView.dialogBG.StartCoroutine_Auto(this.dialogView.dialogBG.OffScreen());
			yield return this.journalView.hideMenuState.StartCoroutine_Auto(this.journalView.hideMenuState.OnScreen());
			this.suspendHighlight = false;
			// A trade's quest completion is started without waiting for it.
			if (closeDialogHelper.trade)
			{
				GameController.Controller.questController.StartCoroutine_Auto(GameController.Controller.questController.QuestComplete(closeDialogHelper.dialog));
			}
			// The mode returns to FreeLook before any quest is given. GiveQuest is awaited before
			// the help text appears.
			this.uiState = UIState.FreeLook;
			if (closeDialogHelper.dialog.dialogState == DialogState.HasQuest)
			{
				yield return GameController.Controller.StartCoroutine_Auto(GameController.Controller.GiveQuest(closeDialogHelper.dialog));
			}
			this.ShowHelpText();
			this.dialogIsOpen = false;
		}
	}

	public virtual void ShowHelpText()
	{
		if (!this.tutorialView.GetTutActive())
		{
			GUIController.Controller.metaGUIView.StartCoroutine_Auto(GUIController.Controller.metaGUIView.ShowCurrentQuest());
		}
		else
		{
			this.tutorialView.UnhideTut();
		}
	}

	public virtual void ShowTutorial(int index)
	{
		// Started by method name, the form that Unity's StopCoroutine(string) can stop.
		this.tutorialView.StartCoroutine("ShowTut", index);
	}

	public virtual void CheckTutorial(string sample)
	{
		this.tutorialView.StartCoroutine_Auto(this.tutorialView.CheckTutorial(sample));
	}

	public virtual void NodeControllerExited()
	{
		this.HideActionLabel();
		this.metaGUIView.OnNodeButtonExit();
		// Clears the active node controller after the label and node button are dismissed.
		this.metaGUIView.SetActiveNodeController(null);
	}

	public virtual void OpenCharacterDialog(CharacterScript character)
	{
		this.inventoryView.charChecklist.FoundCharacter(character.gameObject.name);
		this.dialogView.InitiateDialog(character);
	}

	public virtual void NextDialog()
	{
		// Advances the conversation and discards the result, so none of CloseDialog's closing
		// steps run.
		this.dialogView.CloseDialogClicked();
	}

	public virtual void RightArrowClicked()
	{
		// NextNodeButton is invoked by name at runtime with a step of +1. LeftArrowClicked passes
		// -1.
		UnityRuntimeServices.Invoke(this.metaGUIView, "NextNodeButton", new object[]
		{
			1
		}, typeof(MonoBehaviour));
	}

	public virtual void LeftArrowClicked()
	{
		UnityRuntimeServices.Invoke(this.metaGUIView, "NextNodeButton", new object[]
		{
			-1
		}, typeof(MonoBehaviour));
	}

	public virtual void BlockPath(GameObject character, string text)
	{
		// Shows a blocking message through the dialog window and points the camera at the
		// character.
		this.OpenDialogWindow();
		this.dialogView.dialogBox.ShowDialog(text);
		CameraController.Controller.DialogOpen(character.transform);
	}

	public virtual void QuitNo()
	{
		// Hides both the inspection background and the quit confirmation.
		this.inventoryView.inspectionBG.StartCoroutine_Auto(this.inventoryView.inspectionBG.OffScreen());
		this.inventoryView.quitConfirmation.StartCoroutine_Auto(this.inventoryView.quitConfirmation.OffScreen());
	}

	public virtual IEnumerator QuitYes()
	{
		// Waits for the confirmation to slide away before quitting.
		yield return this.inventoryView.quitConfirmation.StartCoroutine_Auto(this.inventoryView.quitConfirmation.OffScreen());
		GameController.Quit();
	}

	public virtual void SkipIntro()
	{
		this.titleScreenView.StartCoroutine_Auto(this.titleScreenView.SkipIntro());
	}

	public virtual void OpenHelp()
	{
		// The help screen is activated before its OnScreen animation starts. CloseHelp deactivates
		// it only after OffScreen finishes.
		this.inventoryView.helpScreen.gameObject.active = true;
		this.inventoryView.helpScreen.StartCoroutine_Auto(this.inventoryView.helpScreen.OnScreen());
	}

	public virtual IEnumerator CloseHelp()
	{
		yield return this.inventoryView.helpScreen.StartCoroutine_Auto(this.inventoryView.helpScreen.OffScreen());
		this.inventoryView.helpScreen.gameObject.active = false;
	}

	public virtual bool GetDialogIsOpen()
	{
		return this.dialogIsOpen;
	}

	public virtual UIState GetUIState()
	{
		return this.uiState;
	}
}
