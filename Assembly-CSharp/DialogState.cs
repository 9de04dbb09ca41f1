/*
 * Serializable enum of four dialog states, with Default as the zero value.
 */
using UnityEngine;
[System.Serializable]
public enum DialogState{
Default,
HasQuest,
CompleteQuest,
PostQuest
}
