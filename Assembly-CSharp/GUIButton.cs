/*
 * A GUIObject that carries a button identity; its mouse handlers do nothing.
 */
using System;

[Serializable]
public class GUIButton : GUIObject
{
	public ButtonValues buttonVal;

	public void MouseDown()
	{
	}

	public void MouseExit()
	{
	}

	public void MouseUp()
	{
	}
}
