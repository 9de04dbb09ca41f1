/*
 * Clicking this object closes the dialog view through GUIController.
 */
using UnityEngine;

public class CloseDialog : MonoBehaviour
{
	public void OnMouseDown () {
		
		GUIController.Controller.dialogView.CloseDialogClicked();
		
	}
}
