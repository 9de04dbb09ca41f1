/*
 * setAction assigns its argument to a local variable and keeps no state.
 */
using UnityEngine;

public class ObjectNodeScript : MonoBehaviour
{
	public void setAction(ActionNodeScript ascript) {
		
		ActionNodeScript actionScript = ascript;
	}
}
