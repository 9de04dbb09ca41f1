/*
 * Serializable enum of the two final stages, BuyChocolates then PackageToUncle.
 */
using UnityEngine;
[System.Serializable]
public enum FinalStage{
BuyChocolates,
PackageToUncle
}
