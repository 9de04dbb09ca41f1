/*
 * Opens the journal's quest list when this object is clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class QuestButton : MonoBehaviour
{
    public virtual void OnMouseDown()
    {
        GUIController.Controller.journalView.ShowQuests();
    }

    public virtual void Main()
    {
    }
}
