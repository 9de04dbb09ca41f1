/*
 * Serializable enum of seven cursor states, with Normal as the zero value.
 */
using UnityEngine;
[System.Serializable]
public enum CursorState{
Normal,
Artifact,
CollectableOpen,
CollectableClose,
Look,
Button,
Character
}
