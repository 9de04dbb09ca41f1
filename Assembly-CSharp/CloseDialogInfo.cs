/*
 * Carries the outcome of a finished dialog: whether to trade, which dialog ended, and its last
 * shown text.
 */
using UnityEngine;

public class CloseDialogInfo {

	public bool trade;
	public CharacterDialog dialog;
	public string tutCheckText;

}
