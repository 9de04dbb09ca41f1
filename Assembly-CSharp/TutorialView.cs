/*
 * Shows tutorial hints in response to text passed to CheckTutorial. Each tutorialTriggers entry is
 * searched for in the sample; a match at index i shows tutorials[i] through GUIController and, for
 * indices 0, 1 and 3, advances a blockPaths step. In the Intro stage, the grandfather photo and
 * garden keywords are handled first. A kitchen keyword turns tutActive off, after which HideTut
 * and UnhideTut also move the current quest GUI object.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public partial class TutorialView : MonoBehaviour{
public TextMesh tutLabel;
public DialogBox tutText;
public GUIObject tutBG;
/// <summary>
/// Index of the last tutorial shown, which UnhideTut shows again.
/// </summary>
int activeTut;
bool grandfatherFlag  = false;
int finishedTutCounter  = 0;
bool tutActive  = true;
/// <summary>
/// Parallel to tutorials: the trigger at index i shows tutorials[i]. Entries are overwritten at
/// runtime.
/// </summary>
string[] tutorialTriggers  = new string[] {
        "something special",
        "hand me that bag",
        "signpost store shelves",
        "added: Sack of Rice",
        "placeholder", 
		"FinalPhase1",
		"my daughter..."
    };
string[] tutorials  = new string[] {
        "Look around by clicking and dragging your mouse.                      Click on your grandfather’s photo now \n to learn more about him.",
        "Explore the store by clicking on the wooden arrow that appears as you look around.   ",
        "Click on the rice to pick it up.",
        "Good job!  The rice is below in your inventory.                       Now click the arrow to return to your father.",
        "Now click on the rice in your inventory and drag it to your father to give it to him.",
		"Good job!  You’ve collected enough money to buy the chocolates!",
		"The remittance package has been placed in your inventory.  Hurry to your uncle!"
    };
public virtual void Start (){
// Starts the dialog box with empty text.
tutText.ShowDialog(string.Empty, false);
return;
}
public virtual void ShowTut (int index){
activeTut = index;
StopCoroutine("ShowTut");
tutBG.StartCoroutine(tutBG.OnScreen());
tutText.ShowDialog(tutorials[index], false);
return;
}
public virtual IEnumerator CheckTutorial (string sample){
if (GameController.gameCondition.overallStage == OverallStage.Intro) {
// grandfatherFlag limits this branch to one run; it then opens the Father dialog and exits,
// skipping the trigger loop.
if ((sample == "photo of grandfather") && !grandfatherFlag) {
yield return new WaitForSeconds(0.8f);
GameController.gameCondition.introStage = IntroStage.FatherRice;
GUIController.Controller.OpenCharacterDialog((CharacterScript)GameObject.Find("Father").GetComponent(typeof(CharacterScript)));
grandfatherFlag = true;
yield break;
}
if (sample.Contains("garden")) {
GameController.Controller.blockPaths.StepFive();
}
}
if (sample.Contains("in the kitchen through")) {
tutActive = false;
}
MonoBehaviour.print("keyword: " + sample);
for (int i = 0; i < tutorialTriggers.Length; i++) {
if (sample.Contains(tutorialTriggers[i])) {
// The trigger at index 1 waits 4 seconds before its tutorial shows.
if (i == 1) {
yield return new WaitForSeconds(4);
}
GUIController.Controller.ShowTutorial(i);
// Index 0 is never overwritten, so it can fire again; every other matched trigger is replaced by a
// fixed marker and stops matching its keyword. Example: for "added: Sack of Rice", i = 3 matches,
// tutorial 3 shows, trigger 3 is retired, trigger 4 becomes "signpost store counter", and
// StepThree runs.
if (i > 0) {
tutorialTriggers[i] = "tutorial finished!!";
}
if (i == 0) {
GameController.Controller.blockPaths.StepOne();
} else if (i == 1) {
GameController.Controller.blockPaths.StepTwo();
} else if (i == 3) {
tutorialTriggers[4] = "signpost store counter";
GameController.Controller.blockPaths.StepThree();
}
}
}
yield break;
}
public virtual IEnumerator HideTut (){
StopCoroutine("ShowTut");
if (!tutActive) {
GUIController.Controller.metaGUIView.currentQuestGUIObject.StartCoroutine(GUIController.Controller.metaGUIView.currentQuestGUIObject.OffScreen());
}
yield return tutBG.StartCoroutine(tutBG.OffScreen());
yield break;
}
public virtual void UnhideTut (){
if (!tutActive) {
GUIController.Controller.metaGUIView.currentQuestGUIObject.StartCoroutine(GUIController.Controller.metaGUIView.currentQuestGUIObject.OnScreen());
}
ShowTut(activeTut);
return;
}
public virtual bool GetTutActive (){
return tutActive;
}
}
