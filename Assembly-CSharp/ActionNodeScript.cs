/*
 * Stores an action index given through SetAction; Start and every mouse handler are empty.
 */
using UnityEngine;

public class ActionNodeScript : MonoBehaviour
{
	public int actionIndex;
	
	public void SetAction(int i)
	{
		actionIndex = i;
	}
	
	public void Start ()
	{
	}
	
	public void OnMouseEnter ()
	{
	}
	
	public void OnMouseDown ()
	{
	}
	
	public void OnMouseUp ()
	{
	}
	
	public void OnMouseExit ()
	{
	}
	
	public void CustomMessage ()
	{
	}
}
