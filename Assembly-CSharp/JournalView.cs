/*
 * Journal panel that shows the active quest text and a shelf of artifacts. At Start each assigned
 * artifact gets a black-material copy in its place and the original is hidden; UncoverArtifact
 * later swaps them back by name. Quest and hover texts go through ChangeCharacterDesc, which fades
 * the shared TextMesh out, changes its text and fades it back in, and HideCharacterDesc returns it
 * to the active quest. OpenMenu and CloseMenu slide the menu, with menuMoving set while it moves.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class JournalView : MonoBehaviour
{
   /// <summary>
   /// Text that NewQuest stores and HideCharacterDesc puts back after any hover text.
   /// </summary>
   public string activeQuest;
   public string noQuestDescription;
   public Camera artifactsCamera;
   public Transform artifactsPlaceholder;
   public OpenMenu menuButton;
   public GUIObject openMenuState;
   public GUIObject hideMenuState;
   public bool menuState;
   public bool menuMoving;
   public TextMesh characterDesc;
   public TextMesh artifactMouseOverMessage;
   public TextMesh inventoryMouseOverMessage;
   public Material artifactMaterial;
   public Material blackArtifactsMaterial;
   public GameObject[] artifacts;
   /// <summary>
   /// Parallel to artifacts: index i holds the silhouette copy of artifacts[i], or null where that
   /// slot is unassigned.
   /// </summary>
   private GameObject[] blackArtifacts;
   private UnityScript.Lang.Array collectedArtifacts;
   private int artifactCounter;

   public JournalView()
   {
      collectedArtifacts = new UnityScript.Lang.Array();
   }

   public virtual void Start()
   {
      NewQuest("Look at Grandfather's Photograph");
      artifactsPlaceholder.renderer.enabled = false;
      // Sized to match artifacts so the two arrays share indexes.
      blackArtifacts = new GameObject[artifacts.Length];
      for (int index = 0; index < artifacts.Length; index++)
      {
         if (!artifacts[index])
         {
            continue;
         }
         // The copy takes the original's position, rotation, parent and name, so it stands in the
         // artifact's place until uncovered.
         blackArtifacts[index] = (GameObject)Instantiate(artifacts[index], artifacts[index].transform.position, artifacts[index].transform.rotation);
         blackArtifacts[index].transform.parent = artifacts[index].transform.parent;
         blackArtifacts[index].name = artifacts[index].name;
         ((Artifact)artifacts[index].GetComponent(typeof(Artifact))).collected = true;
         Component[] components = blackArtifacts[index].GetComponentsInChildren(typeof(Renderer));
         // Every renderer in the copy gets the black material, turning it into a silhouette.
         for (int i = 0; i < components.Length; i++)
            components[i].renderer.sharedMaterial = blackArtifactsMaterial;
         // Hides the original and all its children; UncoverArtifact turns them back on.
         artifacts[index].SetActiveRecursively(false);
      }
   }

   public virtual void NewQuest(string quest)
   {
      activeQuest = quest;
      StartCoroutine(ChangeCharacterDesc(activeQuest));
   }

   public virtual void FinishQuest()
   {
      NewQuest(noQuestDescription);
   }

   public virtual void ShowArtifacts()
   {
      artifactsCamera.gameObject.active = false;
      characterDesc.gameObject.active = false;
   }

   public virtual GameObject GetJournalArtifact(string artifactName)
   {
      // Linear search that skips empty slots and returns the first object with a matching name, or
      // null when none matches.
      for (int index = 0; index < artifacts.Length; index++)
      {
         if (!artifacts[index])
         {
            continue;
         }
         if (artifacts[index].name == artifactName)
         {
            return artifacts[index];
         }
      }
      return null;
   }

   public virtual void UncoverArtifact(Artifact artifact)
   {
      for (int index = 0; index < artifacts.Length; index++)
      {
         if (!artifacts[index])
         {
            continue;
         }
         // A component's name is its game object's name, so this compares object names, and every
         // slot with that name is uncovered.
         if (artifact.name == ((Artifact)artifacts[index].GetComponent(typeof(Artifact))).name)
         {
            Destroy(blackArtifacts[index]);
            artifacts[index].SetActiveRecursively(true);
         }
      }
   }

   public virtual void ShowQuests()
   {
      artifactsCamera.gameObject.active = true;
      characterDesc.gameObject.active = true;
   }

   public virtual IEnumerator OpenMenu()
   {
      // menuMoving stays true until the slide coroutine finishes, and menuState only changes after
      // that.
      menuMoving = true;
      menuButton.SetOpenState(true);

      yield return openMenuState.StartCoroutine(openMenuState.OnScreen());

      menuMoving = false;
      menuState = true;
   }

   public virtual IEnumerator CloseMenu()
   {
      menuMoving = true;

      menuButton.SetOpenState(false);

      yield return openMenuState.StartCoroutine(openMenuState.OffScreen());

      menuMoving = false;
      menuState = false;

      // Help text is shown only once the menu has finished sliding off.
      GUIController.Controller.ShowHelpText();
   }

   public virtual void ShowCharacterDesc(string desc)
   {
      StartCoroutine(ChangeCharacterDesc(desc));
   }

   public virtual void HideCharacterDesc()
   {
      StartCoroutine(ChangeCharacterDesc(activeQuest));
   }

   public virtual IEnumerator ChangeCharacterDesc(string text)
   {
      // Stopping by name halts fades started by earlier calls, so two text changes don't animate
      // the same material at once.
      StopCoroutine("FadeIn");
      StopCoroutine("FadeOut");

      // Waits for the fade-out to end before swapping the text, so the new text is set while it is
      // faded.
      yield return StartCoroutine("FadeOut", characterDesc.renderer);

      characterDesc.text = text;

      yield return StartCoroutine("FadeIn", characterDesc.renderer);
   }

   public virtual void ChangeArtifactDesc(string text)
   {
   }

   public virtual IEnumerator FadeIn(Renderer ren)
   {
      float timer = 0f;
      while (timer < 0.1f)
      {
         // Each frame moves alpha from its current value toward 1 by the fraction timer/0.1; the
         // first pass has timer 0 and changes nothing, and at 0.05 s alpha moves halfway from
         // where it is.
         float a = Mathf.Lerp(ren.material.color.a, 1f, timer / 0.1f);
         var c = ren.material.color;
         c.a = a;
         ren.material.color = c;

         yield return null;

         timer += Time.deltaTime;
      }
   }

   public virtual IEnumerator FadeOut(Renderer ren)
   {
      float timer = 0f;
      while (timer < 0.2f)
      {
         // Same step toward 0; the fraction timer/0.1 reaches 1 at 0.1 s, after which Lerp clamps
         // it and alpha is set to 0 each frame.
         float a = Mathf.Lerp(ren.material.color.a, 0f, timer / 0.1f);
         var c = ren.material.color;
         c.a = a;
         ren.material.color = c;

         yield return null;

         timer += Time.deltaTime;
      }
   }
}
