/*
 * Serializable enum with two directions: Forward, the zero value, and Reverse.
 */
using UnityEngine;
[System.Serializable]
public enum Direction{
Forward,
Reverse
}
