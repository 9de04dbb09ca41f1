/*
 * Serializable enum of three quest message values, with questdone as the zero value.
 */
using UnityEngine;
[System.Serializable]
public enum QuestMessage{
questdone,
other,
thing
}
