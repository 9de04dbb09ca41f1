/*
 * Component whose only method, Start, is empty, so it adds no behaviour.
 */
using UnityEngine;

public class InfoNodeScript : MonoBehaviour
{	
	public void Start ()
	{
	}
}
