// Stand-in for the DepthOfField camera image effect: a renderer effect, so only the value it is given.
using UnityEngine;

public class DepthOfField : MonoBehaviour
{
    public float focalSize;
}
