/*
 * Serializable enum listing five action item kinds, from arrow to artifact.
 */
using UnityEngine;
[System.Serializable]
public enum ActionItem{
arrow,
character,
collectable,
inventory,
artifact
}
