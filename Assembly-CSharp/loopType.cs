/*
 * Serializable enum of three loop modes: none, looping and yoyo.
 */
using UnityEngine;
[System.Serializable]
public enum loopType{
none,
looping,
yoyo
}
