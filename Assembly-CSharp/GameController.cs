/*
 * Coordinates the whole scene. Awake publishes this instance and the player camera as statics for
 * other components, and Start either runs the title intro or skips straight to the father's
 * opening dialog. IntroSequence shows the title, and StartGameSequence then fades the music and
 * hands control to normal play. During play the controller routes item hand-overs to characters,
 * counts cash and artifacts and assigns quests, and FinalPhase then FinalCutscene drive the train
 * arrival and departure. Shared progress lives in statics, which Quit resets before reloading the
 * level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour 
{
	/// <summary>
	/// World-space distance limit, used by WithinReach and passed to the collider mouse checks of
	/// the clickable components.
	/// </summary>
	public float maxInteractionDistance;
	public bool playIntro=true;
	public bool hideNodeButtons;
	
	public Shader outlineShader;
	public Color outlineColor;
	
	public Transform cameraStartPos;
	public int tutorialStage=0;
	
	public CharacterDialog introFatherDialog;
	
	public float normalizedVerticalTilt = 0.5f;
	public float alignCameraToPathTime = 1.3f;
	
	public NodeButton [] stage1BlockedPaths;
	public QuestController questController;
	UnityScript.Lang.Array finishedQuests = new UnityScript.Lang.Array();
	
	public CharacterDialog fatherIntro;
	public GameObject introCamera;
	
	public AudioClip introMusic;
	public float introMusicVolume = 1;
	public GameObject trainPrefab;
	public AudioClip trainArriveSound;
	public AudioClip trainDepartSound;
	public AudioClip endSequenceMusic;
	
	long sendTime;
	
	public AudioClip cancelItem;
	public AudioClip objectPickup;	
	
	/// <summary>
	/// Awake fills both of these with the same first BlockPaths found in the scene.
	/// </summary>
	public BlockPaths pathBlocker;
	public BlockPaths blockPaths;
	
	TitleView titleView;
	public static GameCondition gameCondition;
	/// <summary>
	/// Statics keep their values across Application.LoadLevel, which is why Quit sets them back to
	/// zero.
	/// </summary>
	public static float cashCount = 0;
	public static  int artifactCount = 0;
	public static GameController Controller;
	public static Camera PlayerCamera;
	public static bool muted = false;
	
	public virtual void Awake()
	{
		// Other components reach the controller through this static, so it is set before any other
		// work.
		GameController.Controller = this;
		// A scene object named OffsetCamera must exist, or this line throws.
		GameController.PlayerCamera = GameObject.Find("OffsetCamera").camera;
		// The controller's own music and item sounds then ignore AudioListener.volume.
		audio.ignoreListenerVolume = true;
		
		blockPaths =  (BlockPaths) FindObjectOfType(typeof(BlockPaths));
		
		
		if(hideNodeButtons == true)
		{
			// Only the renderers are hidden; the NodeButton components and their objects stay
			// active.
			for(int i= 0; i < FindObjectsOfType(typeof(NodeButton)).Length; i++)
			{
				Component nodeButton = (Component) FindObjectsOfType(typeof(NodeButton))[i];
				nodeButton.renderer.enabled = false;
			}
		}
		
		gameCondition = new GameCondition();
		// GUIController.Controller must already be set here, so GUIController's Awake has to run
		// first.
		titleView =  GUIController.Controller.titleScreenView.GetThis();
		pathBlocker =  (BlockPaths) FindObjectOfType(typeof(BlockPaths));
	}
	public virtual void Start()
	{
		GoogleAnalytics.TrackEvent("GameStart", "Start time since load", Time.realtimeSinceStartup.ToString());
		
		/*REPOSITION CAMERA BEFORE YOU SEE IT*/
		Camera.main.transform.position = new Vector3(1000,1000,1000);
		
		// Skipping the intro jumps to the end state of StartGameSequence: intro audio stopped,
		// intro camera moved away, title set to Phase4 and the father's intro dialog opened.
		if(playIntro == true)
			StartCoroutine(IntroSequence());
		else 
		{
			audio.Stop();
			introCamera.camera.enabled = false;
			introCamera.transform.position = new Vector3(1000,1000,1000);
			titleView.StartCoroutine(titleView.Phase4());
			GUIController.Controller.journalView.hideMenuState.StartCoroutine(GUIController.Controller.journalView.hideMenuState.OffScreen());
			CameraController.Controller.ToDefaultPath();
			GUIController.Controller.OpenDialogWindow();
			GUIController.Controller.dialogView.InitiateDialog(fatherIntro, false);
			
			GameObject.Find("Ambient - general store song").audio.Play();
		}
	}
	
	public virtual IEnumerator IntroSequence()
	{
		audio.loop = true;
		audio.clip = introMusic;
		audio.volume = introMusicVolume;
		audio.Play();
		
		titleView = GUIController.Controller.titleScreenView.GetThis();
		titleView.SetDepth(70);
		CameraController.Controller.ReadyCutsceneCamera();
		
		introCamera.animation.Play();
		// The title appears two seconds after the intro camera animation starts.
		yield return new WaitForSeconds(2);
		titleView.DisplayTitle();
	}
	public virtual IEnumerator StartGameSequence()
	{
		titleView.StartCoroutine(titleView.RemoveTitle());
		
		
		yield return new WaitForSeconds(3);
		titleView.StartCoroutine(titleView.Phase1());		
		
		// Waits until the title animation has 10 seconds left; with a 40 s clip it continues once
		// time reaches 30 s.
		while(titleView.animState.time < titleView.animState.clip.length - 10)
			yield return null;
		// Each frame moves the volume from its current value toward 0 with SmoothStep at t = i/6,
		// so a volume v becomes v/2 at i = 3; the last pass runs with t just under 1.
		for(float i = 0; i < 6; i += Time.deltaTime) 
		{
				audio.volume = Mathf.SmoothStep(audio.volume,0f,i/6);
				yield return null;
		} 
		CameraController.Controller.ReadyNormalCamera();
		
		CameraController.Controller.ToDefaultPath();
		GUIController.Controller.OpenDialogWindow();
		GUIController.Controller.dialogView.InitiateDialog(fatherIntro, false);
		
		// The intro camera keeps animating for 1.5 s after the normal camera takes over, and only
		// then is stopped and moved off.
		yield return new WaitForSeconds(1.5f);
		
		introCamera.animation.Stop();
		introCamera.transform.position = new Vector3(1000,1000,1000);
		
		titleView.StartCoroutine(titleView.Phase4());
		
		GameObject.Find("Ambient - general store song").audio.Play();
		
		DatabaseInfo.Info.SetStartTime();
	}
	public virtual void HandleTransaction(InventoryItem item, CharacterScript character)
	{
		// A hand-over is rejected when a quest is active and the character is not its owner,
		// unless the item or the character matches one of the two names excepted here. All
		// comparisons are exact string matches on object names.
		if(questController.activeQuest && (questController.activeQuest.name != character.name) && item.name != "Remittance Package" && character.name != "uncle Gwan")
		{
			Debug.LogWarning("this item belongs to a different quest");
			item.ReturnToInventory();
			return;
		}
		
		// A non-null dialog means the character accepts the item, so it leaves the inventory and
		// the dialog starts; null sends the item back.
		CharacterDialog newDialog = character.EvaluateItem(item);
		if(newDialog)
		{ 
			GUIController.Controller.inventoryView.RemoveItem(item.gameObject);
		 	GUIController.Controller.dialogView.InitiateDialog(newDialog, true);
		}
		else
		{		
			item.ReturnToInventory();
		}
	}
	public virtual bool WithinReach(Transform trans)
	{
		// The comparison is strict, so an object exactly maxInteractionDistance away counts as out
		// of reach.
		if(Vector3.Distance(Player.Controller.transform.position, trans.position) < maxInteractionDistance)
		{	
			return true;
		}
		Debug.LogWarning(trans.name +" beyond reach");
		return false;
	}
	public virtual void AddCash(float cash)
	{
		cashCount += cash;
		GUIController.Controller.UpdateCashCount();
	}
	public virtual void FoundArtifact(Artifact a)
	{
	
		// While an inspection or dialog is open, the find is dropped without marking the artifact
		// collected, so it can still count as new later.
		if(GUIController.Controller.GetUIState() == UIState.InspectingItem || GUIController.Controller.GetUIState() == UIState.Dialog)
		{
			Debug.LogWarning("already inspecting item - return");
			return;
		}
		/*IS THIS THE FIRST TIME?*/
		bool firstTime = false;
		
		// Only the first find increments artifactCount; later finds reopen the inspection with the
		// new-artifact flag false.
		if(a.collected == false)
		{	
			firstTime = true;
			a.collected = true;
			artifactCount++;
		}
		Debug.Log("FOUND: " + artifactCount);
		
		
		GUIController.Controller.journalView.UncoverArtifact(a);
		
		if(firstTime == true)
		{
			Debug.Log("open new");
			GUIController.Controller.StartCoroutine(GUIController.Controller.OpenInspection(a, false, true));
			GoogleAnalytics.TrackEvent("FoundNewArtifact", a.name, Time.realtimeSinceStartup.ToString());
		}
		else
		{
			Debug.Log("open old");
			GUIController.Controller.StartCoroutine(GUIController.Controller.OpenInspection(a, false, false));
			GoogleAnalytics.TrackEvent("FoundOldArtifact", a.name, Time.realtimeSinceStartup.ToString());
		}
	}
	public virtual void SetGameCondition(GameCondition gc)
	{
		gameCondition = gc;
	}
	public virtual IEnumerator GiveQuest(CharacterDialog dialog)
	{
		GoogleAnalytics.TrackEvent("Quest Recieved", dialog.questDescription, Time.realtimeSinceStartup.ToString());
		questController.QuestAssigned(dialog);
		// Game state takes the quest's character stage before the banner coroutine runs.
		gameCondition.characterStage = dialog.characterQuest;
		
		// Yielding on the nested coroutine makes GiveQuest finish only when NewQuest does.
		yield return GUIController.Controller.metaGUIView.StartCoroutine(GUIController.Controller.metaGUIView.NewQuest(dialog.questDescription));
	}
	public virtual IEnumerator FinalPhase()
	{
		
		CameraController.Controller.ReadyCutsceneCamera();
		introCamera.animation.Play("Camera Train Arrival Animation");
		
		train = (GameObject) Instantiate(trainPrefab);
		
		train.animation.Play("train arrival");
		
		train.audio.clip = trainArriveSound;
		train.audio.Play();
		
		
		// A fixed 22-second wait covers the arrival; it does not read the animation's length.
		yield return new WaitForSeconds(22);
		
		
		CameraController.Controller.ReadyNormalCamera();
		introCamera.animation.Stop();
		introCamera.transform.position = new Vector3(1000,1000,1000);
		

		((FatherChocolatesAlert) GameObject.Find("Fake Chocolates").GetComponent(typeof(FatherChocolatesAlert))).ReplaceChocolates();
		
		
		
		gameCondition.overallStage = OverallStage.Final;
		gameCondition.finalStage = FinalStage.BuyChocolates;
		
		yield return GUIController.Controller.metaGUIView.StartCoroutine(GUIController.Controller.metaGUIView.NewQuest("Purchase chocolates from your father."));
		
		// Cleared after the banner, so HandleTransaction's quest-owner check stops rejecting
		// items.
		questController.activeQuest = null;
		GUIController.Controller.metaGUIView.StartCoroutine(GUIController.Controller.metaGUIView.ShowCurrentQuest());
		
		DatabaseInfo.Info.SetTrainArriveTime();
	}
	public virtual IEnumerator FinalCutscene()
	{
		// Creates the train when FinalPhase has not already done so in this scene.
		if(!train)
			train = (GameObject) Instantiate(trainPrefab);
		
		((SoundTrigger) GameObject.Find("Trigger - Cafe").GetComponent(typeof(SoundTrigger))).OnTriggerExit();
		
		CameraController.Controller.ReadyCutsceneCamera();
		
		train.audio.clip = trainDepartSound;
		train.audio.Play();
		
		
		// The end music plays once, unlike the looping intro music.
		audio.loop = false;
		audio.clip = endSequenceMusic;
		audio.volume = 0.5f;
		audio.Play();
		
		introCamera.animation.Play("Camera Train Departure Animation");
		
		train.animation.Play("train departure");
		
		
		// The departure camera animation has to finish before the next camera animation and the
		// end titles start.
		while(introCamera.animation.isPlaying)
			yield return null;
		
		introCamera.animation.Play("Camera Intro 2 Animation");
			
		titleView.StartCoroutine(titleView.PlayEndSequence());
		
		GoogleAnalytics.TrackEvent("GameEnd", "End time since load", Time.realtimeSinceStartup.ToString());
		
		DatabaseInfo.Info.SetTrainLeaveTime();
	}
	/// <summary>
	/// FinalPhase or FinalCutscene sets this, so the departure reuses the train that arrived.
	/// </summary>
	GameObject train;
	public virtual int GetArtifactCount()
	{
		return artifactCount;
	}
	public virtual void CancelTransactionSound()
	{
		audio.clip = cancelItem;
		audio.Play();
	}
	public virtual void PickupObjectSound()
	{
		audio.clip = objectPickup;
		audio.Play();
	}
	/// <summary>
	/// Resets the stage fields and the static counters, then reloads the current scene, where Awake
	/// builds a new GameCondition.
	/// </summary>
	public static void Quit()
	{
		GameController.gameCondition.introStage = IntroStage.FatherIntro;
		GameController.gameCondition.characterStage = CharacterStage.Free;
		GameController.gameCondition.finalStage = FinalStage.BuyChocolates;
		GameController.cashCount = 0;
		GameController.artifactCount = 0;
		Application.LoadLevel(Application.loadedLevel);
	}
}
