/*
 * Serializable record pairing an IntroStage with a blocking character and text.
 */
using System;

[System.Serializable]
public class NodeBlock
{
	public IntroStage activeStage;
	public string blockingCharacter;
	public string blockingText;
}
