/*
 * Serializable enum of four UI states, with FreeLook as the zero value.
 */
using UnityEngine;
[System.Serializable]
public enum UIState{
FreeLook,
InspectingItem,
Dialog,
Menu
}
