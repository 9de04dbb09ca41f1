/*
 * Serializable enum of thirteen event listener names, with Blank as the zero value.
 */
using UnityEngine;
[System.Serializable]
public enum EventListener{
Blank,
OnPathEnd,
OnHelpMother,
OnTutorialComplete,
OnQuestStart,
OnQuestComplete,
OnPathStart,
OnHighlightEnter,
OnNodeButtonEnter,
OnNodeButtonExit,
OnNavButtonDown,
OnGiveQuest,
OnTradeItem
}
