/*
 * Describes a point in game progress as an overall stage plus a sub-stage for each of the intro,
 * character and final phases, and compares two such points. Matches checks the overall stage and
 * then only the sub-stage of that phase. The other helpers compare fixed fields regardless of
 * phase.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable()]
public class GameCondition
{
	public OverallStage overallStage;

	public IntroStage introStage;

	public CharacterStage characterStage;

	public FinalStage finalStage;

	public virtual bool MatchPrimary(GameCondition gc)
	{
		return this.overallStage == gc.overallStage;
	}

	public virtual bool MatchCharStage(GameCondition gc)
	{
		return this.characterStage == gc.characterStage;
	}

	public virtual bool MatchOverallChar(GameCondition gc)
	{
		return this.MatchPrimary(gc) && this.MatchCharStage(gc);
	}

	/// <summary>
	/// For example, two conditions both in Character with equal characterStage match even if their
	/// introStage differs. An overall stage other than the three checked returns false.
	/// </summary>
	public virtual bool Matches(GameCondition gc)
	{
		if (this.overallStage == gc.overallStage)
		{
			if (this.overallStage == OverallStage.Intro)
			{
				// Logs both intro stages on every Intro comparison, whether or not they match.
				Debug.LogWarning(RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)this.introStage, " "), (object)gc.introStage));
				if (this.introStage == gc.introStage)
				{
					return true;
				}
			}
			else if (this.overallStage == OverallStage.Character)
			{
				if (this.characterStage == gc.characterStage)
				{
					return true;
				}
			}
			else if (this.overallStage == OverallStage.Final && this.finalStage == gc.finalStage)
			{
				return true;
			}
		}
		return false;
	}
}
