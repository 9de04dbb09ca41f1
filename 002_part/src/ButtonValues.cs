using UnityEngine;
[System.Serializable]
public enum ButtonValues{
Open
}
