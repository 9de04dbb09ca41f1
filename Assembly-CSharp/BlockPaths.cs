/*
 * Blocks the NodeButtons of one step at a time. Each StepN call unblocks the previous step's
 * buttons and blocks its own, so the calls must come in order from StepOne. StepSix only unblocks
 * step five and then records the character quest time.
 */
using UnityEngine;

public class BlockPaths : MonoBehaviour
{	
	/// <summary>
	/// Each step's buttons are assigned in the Inspector; StepOne unblocks nothing before blocking
	/// step one.
	/// </summary>
	public NodeButton[] step1Buttons;
	public NodeButton[] step2Buttons;
	public NodeButton[] step3Buttons;
	public NodeButton[] step4Buttons;
	public NodeButton[] step5Buttons;
	
	
	//some public functions for the sake of clarity in the game controller 
	public void StepOne(){
	
		foreach(NodeButton button in step1Buttons){
			button.SetBlocked(true);
		}
	}
	
	public void StepTwo(){
		
		Debug.LogWarning("step 2");
		
		foreach(NodeButton button in step1Buttons){
			button.SetBlocked(false);
		}
		
		foreach(NodeButton button in step2Buttons){
			button.SetBlocked(true);
		}
	}
	
	public void StepThree(){
		
		Debug.LogWarning("step 3");
		
		foreach(NodeButton button in step2Buttons){
			button.SetBlocked(false);
		}
		
		foreach(NodeButton button in step3Buttons){
			button.SetBlocked(true);
		}
	}
	
	public void StepFour(){
		
		Debug.LogWarning("step 4");
		
		foreach(NodeButton button in step3Buttons){
			button.SetBlocked(false);
		}
		
		foreach(NodeButton button in step4Buttons){
			button.SetBlocked(true);
		}

	}
	
	public void StepFive(){
		
		Debug.LogWarning("step 5");
		
		foreach(NodeButton button in step4Buttons){
			button.SetBlocked(false);
		}
		
		foreach(NodeButton button in step5Buttons){
			button.SetBlocked(true);
		}

	}
	
	public void StepSix(){
		
		Debug.LogWarning("step 6");
		
		foreach(NodeButton button in step5Buttons){
			button.SetBlocked(false);
		}
		
		// Reached only after step five's buttons are freed, marking the whole sequence as done.
		DatabaseInfo.Info.SetCharQuestTime(); 

	}
	
}
