using UnityEngine;
[System.Serializable]
public enum AnchorPoint{
topLeft,
topCenter,
topRight,
centerLeft,
centerRight,
bottomLeft,
bottomCenter,
bottomRight
}
