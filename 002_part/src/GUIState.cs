using UnityEngine;
[System.Serializable]
public enum GUIState{
ignore,
onscreen,
offscreen,
inTransition
}
