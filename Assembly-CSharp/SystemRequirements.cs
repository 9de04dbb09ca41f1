using UnityEngine;

public class SystemRequirements : MonoBehaviour {
	
	//system which allows us to check for minimum hardware requirements of end game players
	
	private UnityScript.Lang.Array checks = new UnityScript.Lang.Array(SystemInfo.systemMemorySize, SystemInfo.graphicsMemorySize, 
	SystemInfo.graphicsShaderLevel, SystemInfo.processorCount);
	
	//minimums
	public int minSystemMemory = 1000;
	public int minGraphicsMemory = 256;
	/// <summary>
	/// 20 is Unity's encoding for shader model 2.0, and 30 would be model 3.0. Memory minimums are
	/// in megabytes.
	/// </summary>
	public int mingraphicsShaderLevel = 20;
	public int minProcessorCount = 2;
	
	//pass / fail var
	private bool goodToRun;
	
	public void Awake () {
		
		goodToRun = true;
		
		//create an array of the minimum requirements
		var mins = new UnityScript.Lang.Array(minSystemMemory, minGraphicsMemory, mingraphicsShaderLevel, minProcessorCount);
		
		for(var i = 0; i < checks.length; i++){
			
			MonoBehaviour.print("need: " + mins[i] + " got: "+ checks[i]);
			
			//compare the individual system requirements to the min requirements
			if((int)checks[i] < (int)mins[i]){
				
				goodToRun = false;
			
			}
		}
	}
	
	public bool getCheck() {
		
		return goodToRun;
		
	}
}
