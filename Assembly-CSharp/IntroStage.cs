/*
 * Serializable enum of five intro stages; TutorialView sets FatherRice after the grandfather
 * photo.
 */
using UnityEngine;
[System.Serializable]
public enum IntroStage{
FatherIntro,
FatherRice,
FatherToMother,
MotherGinsing,
BeHelpful
}
