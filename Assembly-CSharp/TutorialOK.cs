/*
 * Receives mouse clicks on its object but takes no action.
 */
using UnityEngine;
[System.Serializable]
public partial class TutorialOK : MonoBehaviour{
public virtual void  OnMouseDown (){
}
}
