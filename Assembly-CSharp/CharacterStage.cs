/*
 * Serializable enum of seven character stages, with Free as the zero value.
 */
using UnityEngine;
[System.Serializable]
public enum CharacterStage{
Free,
Brother,
StationManager,
Cook,
Laundry,
Boss,
TelegraphOperator
}
