/*
 * Runs the title, intro and end screens. Start freezes the StartGameSequence animation on its
 * first frame. Phase1 fades through a black overlay, starts the intro camera animation and this
 * object's animation, then shows a skip button two seconds later. Phase2 and SkipIntro bring the
 * overlay on and the skip button off, and SkipIntro also jumps the animation forward while fading
 * the audio out. Phase4 shifts the title, text and overlay 100 units along x, and PlayEndSequence
 * shifts the text and overlay back by 100 before putting the credits texture on the overlay.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public partial class TitleView : MonoBehaviour{
public GUIObject titleBlack;
public GUIObject title;
public GUIObject skipButton;
public DialogBox introText;
public string[] introDialogText;
public AudioClip[] introDialogAudio;
public Texture2D creditsTexture;
public AnimationState animState;
public virtual void  Start (){
// Enabling at full weight at time zero and sampling poses the object at the clip's first frame;
// disabling afterwards keeps the clip from advancing until it is played.
animState = animation["StartGameSequence"];
animState.enabled = true;
animState.weight = 1;
animState.normalizedTime = 0;
animation.Sample();
animState.enabled = false;
return;
}
public virtual void  SetDepth (int i){
camera.depth = i;
return;
}
public virtual void  DisplayTitle (){
title.StartCoroutine(title.OnScreen());
return;
}
public virtual IEnumerator  RemoveTitle (){
yield return title.StartCoroutine(title.OffScreen());
title.gameObject.SetActiveRecursively(false);
yield break;
}
public virtual IEnumerator  Phase1 (){
yield return titleBlack.StartCoroutine(titleBlack.OnScreen());
GameController.Controller.introCamera.animation.Play("Camera Intro 2 Animation");
titleBlack.StartCoroutine(titleBlack.OffScreen());
animation.Play();
yield return new WaitForSeconds(2);
skipButton.StartCoroutine(skipButton.OnScreen());
yield break;
}
public virtual void  Phase2 (){
titleBlack.StartCoroutine(titleBlack.OnScreen());
skipButton.StartCoroutine(skipButton.OffScreen());
return;
}
public virtual void  Phase3 (){
return;
}
public virtual IEnumerator Phase4 (){
Vector3 titlePos = title.transform.position;
titlePos.x = titlePos.x + 100;
title.transform.position = titlePos;
Vector3 textPos = introText.transform.position;
textPos.x = textPos.x + 100;
introText.transform.position = textPos;
// The title and text move before the overlay fades out, and the overlay moves only after its
// fade-out coroutine finishes.
yield return titleBlack.StartCoroutine(titleBlack.OffScreen());
Vector3 blackPos = titleBlack.transform.position;
blackPos.x = blackPos.x + 100;
titleBlack.transform.position = blackPos;
yield break;
}
public virtual void  RestoreText (){
return;
}
public virtual IEnumerator SkipIntro (){
Phase2();
animState.time = 35.5f;
float fade = 0;
while (fade < 1) {
// fade grows by frame time, so the loop lasts about one second; each step eases the current volume
// toward zero, and the volume is reset to 1 after the stop.
audio.volume = Mathf.SmoothStep(audio.volume, 0, (fade/1));
yield return null;
fade += Time.deltaTime;
}
audio.Stop();
audio.volume = 1;
yield break;
}
public virtual TitleView GetThis (){
return this;
}
public virtual void  DisplayIntroDialog (int index){
// introDialogText and introDialogAudio must both hold an entry at index.
introText.ShowDialog(introDialogText[index]);
audio.clip = introDialogAudio[index];
audio.Play();
return;
}
public virtual IEnumerator PlayEndSequence (){
Vector3 textPos = introText.transform.position;
textPos.x = textPos.x - 100;
introText.transform.position = textPos;
camera.depth = 65;
camera.animation.Play("EndGameSequence");
// Polls each frame until the camera's end animation stops, so the credits appear only afterwards.
while (camera.animation.isPlaying) {
yield return null;
}
Vector3 blackPos = titleBlack.transform.position;
blackPos.x = blackPos.x - 100;
titleBlack.transform.position = blackPos;
titleBlack.renderer.material.mainTexture = creditsTexture;
titleBlack.renderer.material.color = Color.white;
titleBlack.StartCoroutine(titleBlack.OnScreen());
yield break;
}
}
