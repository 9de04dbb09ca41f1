/*
 * Empty component; its Update runs every frame but does nothing.
 */
using UnityEngine;

public class CameraNodeScript : MonoBehaviour
{
	public void Update ()
	{
	}
}
