/*
 * Toggles a menu button between open and close graphics, swapping each pair's normal and hover
 * child on pointer enter and exit, and plays or resets a separate alert animation. Clicking asks
 * GUIController to open the menu.
 */
using System;
using UnityEngine;

[Serializable]
public class OpenMenu : MonoBehaviour
{
    public GameObject openAlert;
    public GameObject openNormal;
    public GameObject openHover;
    public GameObject closeNormal;
    public GameObject closeHover;
    public bool openState;
    public virtual void Start()
    {
        // Begins in the not-open state, showing only openNormal, with the alert fully transparent.
        SetOpenState(false);
        Color color = openAlert.renderer.material.color;
        color.a = 0;
        openAlert.renderer.material.color = color;
    }

    public virtual void OnMouseEnter()
    {
        ShowHover();
    }

    public virtual void OnMouseExit()
    {
        ShowNormal();
    }

    public virtual void SetOpenState(bool s)
    {
        openState = s;
        if (openState)
        {
            ShowNormalClose();
        }
        else
        {
            ShowNormalOpen();
        }
    }

    public virtual void ShowNormalClose()
    {
        DisableAll();
        closeNormal.active = true;
    }

    public virtual void ShowNormalOpen()
    {
        DisableAll();
        openNormal.active = true;
    }

    public virtual void ShowHover()
    {
        // Only the pair for the current state is swapped; the other pair was already disabled by
        // DisableAll in SetOpenState.
        if (openState)
        {
            closeHover.active = true;
            closeNormal.active = false;
        }
        else
        {
            openHover.active = true;
            openNormal.active = false;
        }
        GUIController.Controller.mouseCursor.EnterButton();
    }

    public virtual void ShowNormal()
    {
        if (openState)
        {
            closeHover.active = false;
            closeNormal.active = true;
        }
        else
        {
            openHover.active = false;
            openNormal.active = true;
        }
        GUIController.Controller.mouseCursor.ExitButton();
    }

    public virtual void DisableAll()
    {
        openNormal.active = false;
        openHover.active = false;
        closeNormal.active = false;
        closeHover.active = false;
    }

    public virtual void OnMouseDown()
    {
        // Runs the menu coroutine on GUIController, so it keeps going independently of this
        // button.
        GUIController.Controller.StartCoroutine_Auto(GUIController.Controller.OpenMenu());
        openAlert.animation.Stop();
        // Enabling the clip's state at time 0 with full weight and sampling applies its first
        // frame immediately, then disabling it keeps it from playing, so the alert is reset to its
        // starting look after a click.
        AnimationState state = openAlert.animation[openAlert.animation.clip.name];
        state.enabled = true;
        state.weight = 1;
        state.time = 0;
        openAlert.animation.Sample();
        state.enabled = false;
    }

    public virtual System.Collections.IEnumerator MenuAlert()
    {
        openAlert.animation.Play();
        yield return new WaitForSeconds(4);
        openAlert.animation.Stop();
    }

    public virtual void Main()
    {
    }
}
