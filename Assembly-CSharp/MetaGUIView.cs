/*
 * Drives the in-game message overlay: quest banners, the current-quest panel, artifact messages,
 * the dimming background and the skip button. Each is shown or hidden by starting the matching
 * GUIObject's OnScreen or OffScreen coroutine. It also tracks which node button is hovered or
 * keyboard-focused within the active NodeController. Other scripts reach it through the static
 * Controller set in Awake, and quest texts are read from and passed to the journal view held by
 * GUIController.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MetaGUIView : MonoBehaviour
{
    public GUIObject GUIBG;
    public float bgOnAlpha;
    public float bgOffAlpha;
    public TextMesh questText;
    public TextMesh artifactText;
    public GUIObject questTextGUIObject;
    public GUIObject artifactMessageGUIObject;
    public GUIObject currentQuestGUIObject;
    public TextMesh currentQuestText;
    public int questTextLineLength;
    public GUIObject skipButton;
    public AudioClip questCompleteSound;
    public AudioClip questRecievedSound;
    private NodeButton activeNodeButton;
    private NodeController activeNodeController;
    private int buttonFocusCounter;
    public bool runFlag;
    /// <summary>
    /// Set to the last instance whose Awake ran; any earlier instance is replaced.
    /// </summary>
    public static MetaGUIView Controller;
    public MetaGUIView()
    {
        questTextLineLength = 20;
    }

    public virtual void Awake()
    {
        Controller = this;
        // Adds the AudioSource that the audio property returns in the quest methods below.
        gameObject.AddComponent(typeof(AudioSource));
        audio.loop = false;
        audio.ignoreListenerVolume = true;
    }

    public virtual void Start()
    {
        // Starts with the background off, which also restores mouse look once the slide-off
        // finishes.
        StartCoroutine_Auto(HideBG());
        HideSkip();
    }

    public virtual IEnumerator NewQuest(string quest)
    {
        // Receiving the quest that is already active does nothing, so no banner, sound or journal
        // update repeats.
        if (quest == GUIController.Controller.journalView.activeQuest)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        questText.text = CSUtil.Wrap("Quest Received!\n" + quest, questTextLineLength);
        questTextGUIObject.StartCoroutine_Auto(questTextGUIObject.OnScreen());
        if (questRecievedSound)
        {
            audio.clip = questRecievedSound;
            audio.Play();
        }
        GUIController.Controller.journalView.NewQuest(quest);
        yield return new WaitForSeconds(3);
        questTextGUIObject.StartCoroutine_Auto(questTextGUIObject.OffScreen());
    }

    public virtual IEnumerator ShowCurrentQuest()
    {
        currentQuestText.text = GUIController.Controller.journalView.activeQuest;
        yield return currentQuestGUIObject.StartCoroutine_Auto(currentQuestGUIObject.OnScreen());
    }

    public virtual IEnumerator HideCurrentQuest()
    {
        yield return currentQuestGUIObject.StartCoroutine_Auto(currentQuestGUIObject.OffScreen());
    }

    public virtual IEnumerator CompleteQuestMessage()
    {
        // Cents still needed out of 30; for example 12 collected gives 18 more.
        int remainingCash = (int)(30 - GameController.cashCount);
        // Hides the current-quest panel without waiting, so it slides away while the completion
        // message comes on.
        currentQuestGUIObject.StartCoroutine_Auto(currentQuestGUIObject.OffScreen());
        questText.text = CSUtil.Wrap("Quest Complete!\n" + GameController.cashCount + " cents collected so far!\nOnly " + remainingCash + " more cents to go!", 100);
        audio.clip = questCompleteSound;
        if (!GameController.muted)
        {
            audio.Play();
        }
        yield return questTextGUIObject.StartCoroutine_Auto(questTextGUIObject.OnScreen());
        yield return new WaitForSeconds(4);
        yield return questTextGUIObject.StartCoroutine_Auto(questTextGUIObject.OffScreen());
        // Brings the current-quest panel back with whatever quest the journal now has active.
        StartCoroutine_Auto(ShowCurrentQuest());
    }

    public virtual IEnumerator CharacterQuestsComplete()
    {
        // Two two-second messages and then a one-second pause; a caller yielding on this coroutine
        // waits through the whole sequence of slides and pauses.
        questText.text = CSUtil.Wrap("Quest Complete!", 30);
        yield return questTextGUIObject.StartCoroutine_Auto(questTextGUIObject.OnScreen());
        yield return new WaitForSeconds(2);
        yield return questTextGUIObject.StartCoroutine_Auto(questTextGUIObject.OffScreen());
        questText.text = CSUtil.Wrap("You've collected enough money\nto buy the chocolates!", 50);
        yield return questTextGUIObject.StartCoroutine_Auto(questTextGUIObject.OnScreen());
        yield return new WaitForSeconds(2);
        yield return questTextGUIObject.StartCoroutine_Auto(questTextGUIObject.OffScreen());
        yield return new WaitForSeconds(1);
    }

    public virtual IEnumerator ShowBG()
    {
        yield return GUIBG.StartCoroutine_Auto(GUIBG.OnScreen());
        // Mouse look is suspended only after the background has finished sliding on; HideBG
        // resumes it only after the slide off.
        CameraController.Controller.SuspendMouseLook(true);
    }

    public virtual IEnumerator HideBG()
    {
        yield return GUIBG.StartCoroutine_Auto(GUIBG.OffScreen());
        CameraController.Controller.SuspendMouseLook(false);
    }

    public virtual void OnShowBG()
    {
        StartCoroutine_Auto(ShowBG());
    }

    public virtual void OnHideBG()
    {
        StartCoroutine_Auto(HideBG());
    }

    public virtual void ShowSkip()
    {
        skipButton.StartCoroutine_Auto(skipButton.OnScreen());
        runFlag = true;
    }

    public virtual void HideSkip()
    {
        skipButton.StartCoroutine_Auto(skipButton.OffScreen());
        runFlag = false;
    }

    public virtual void OnNodeButtonEnter(NodeButton node)
    {
        activeNodeButton = node;
    }

    public virtual void OnNodeButtonExit()
    {
        // GetActiveNodeButton returns null from here until another button is entered or focused.
        activeNodeButton = null;
    }

    public virtual NodeButton GetActiveNodeButton()
    {
        return activeNodeButton;
    }

    public virtual void SetActiveNodeController(NodeController nc)
    {
        activeNodeController = nc;
        // Resets focus so the next NextNodeButton call counts from the first button: step 1
        // focuses index 1, step -1 wraps to the last.
        buttonFocusCounter = 0;
    }

    public virtual NodeController GetActiveNodeController()
    {
        return activeNodeController;
    }

    /// <summary>
    /// Steps the focus through the active node controller's buttons, wrapping at both ends, and shows
    /// the focused button's label.
    /// </summary>
    public virtual void NextNodeButton(int step)
    {
        // Unity's object test is false for a missing or destroyed controller, so stepping is
        // ignored then.
        if (!activeNodeController)
        {
            return;
        }
        NodeButton[] buttons = activeNodeController.nodeButtons;
        // Adding the length before the second modulo keeps negative steps in range: with 3
        // buttons, counter 0 and step -1, -1 % 3 is -1, plus 3 is 2, mod 3 gives 2.
        buttonFocusCounter = ((buttonFocusCounter + step) % buttons.Length + buttons.Length) % buttons.Length;
        activeNodeButton = buttons[buttonFocusCounter];
        // Points the action label's arrow at the focused button, with no label text.
        GUIController.Controller.ShowActionLabel(activeNodeButton.gameObject, ActionItem.arrow, string.Empty);
    }

    public virtual IEnumerator ShowArtifactMessage(string message)
    {
        artifactText.text = message;
        artifactMessageGUIObject.StartCoroutine_Auto(artifactMessageGUIObject.OnScreen());
        yield return new WaitForSeconds(1);
        HideArtifactMessage();
    }

    public virtual void HideArtifactMessage()
    {
        artifactMessageGUIObject.StartCoroutine_Auto(artifactMessageGUIObject.OffScreen());
    }

    public virtual void Main()
    {
    }
}
