/*
 * Serializable enum of three overall stages; TutorialView checks for Intro.
 */
using UnityEngine;
[System.Serializable]
public enum OverallStage{
Intro,
Character,
Final
}
