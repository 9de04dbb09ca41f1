/*
 * Represents a navigation node whose buttons appear when a camera-bearing collider enters its
 * trigger and hide again when it leaves. Awake hides the node's own renderer and all buttons and
 * gives each button a reference back to this controller. On entry the node turns its labels on,
 * registers itself as the active node, and runs the tutorial check. After a third of a second it
 * reveals the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class NodeController : MonoBehaviour {

	public NodeButton[] nodeButtons;

	public bool angleState;

	public Vector3 lookVector;
	public Vector3 objectVector;
	public float angle;
	
	public bool showLabels;
	float buttonAlpha;

	public void Awake () {	
		renderer.enabled = false;
        foreach(NodeButton nb in nodeButtons) {
		    nb.HideButton();
            nb.controller = this;
        }
    }

    public IEnumerator OnTriggerEnter(Collider other) {
        // Only colliders with a Camera component count; other objects passing through are ignored.
        if(other.camera) {
            GUIController.Controller.metaGUIView.HideSkip();
            SetNodeLabelState(true);
            MetaGUIView.Controller.SetActiveNodeController(this);
   		    GUIController.Controller.CheckTutorial(name);
            yield return new WaitForSeconds(.333f);
            foreach(NodeButton nb in nodeButtons) {
                nb.ShowButton();
            }
        }
	}

	public void OnTriggerExit () {
        // Cancels a pending entry delay so the buttons don't pop up after the camera has already
        // left.
        StopAllCoroutines();
        SetNodeLabelState(false);
        GUIController.Controller.NodeControllerExited();
        foreach(NodeButton nb in nodeButtons)
		    nb.HideButton();
	}

    public void SetNodeLabelState(bool state) {
        showLabels = state;
    }

}
