/*
 * Shows a hover graphic and switches the custom cursor while the pointer is over this button, and
 * forwards a release to the inventory view's quit handling.
 */
using System;
using UnityEngine;

[Serializable]
public class QuitButton : MonoBehaviour
{
    public GameObject hoverObject;
    public virtual void Start()
    {
        hoverObject.active = false;
    }

    public virtual void OnMouseEnter()
    {
        hoverObject.active = true;
        GUIController.Controller.mouseCursor.EnterButton();
    }

    public virtual void OnMouseExit()
    {
        hoverObject.active = false;
        GUIController.Controller.mouseCursor.ExitButton();
    }

    /// <summary>
    /// Acts on release, not press.
    /// </summary>
    public virtual void OnMouseUp()
    {
        GUIController.Controller.inventoryView.QuitClicked();
    }

    public virtual void Main()
    {
    }
}
