/// <summary>
/// Enumerations shared by the GUI scripts: button identities, screen anchors, game progress states,
/// and GUIObject placement states.
/// </summary>
public enum ButtonValues
{
	playButton,
	contButton,
	nextButton,
	prevButton,
	cdbutton,
	none
}

public enum AnchorPoint
{
	topLeft,
	topCenter,
	topRight,
	centerLeft,
	centerRight,
	bottomLeft,
	bottomCenter,
	bottomRight
}

public enum gameButtonType
{
	notCompleted,
	inProgress,
	completed
}

public enum GUIState
{
	offscreen,
	onscreen,
	inTransition,
	ignore
}
