/*
 * Serializable enum of the three axes X, Y and Z.
 */
using UnityEngine;
[System.Serializable]
public enum eAxis{
X,
Y,
Z
}
