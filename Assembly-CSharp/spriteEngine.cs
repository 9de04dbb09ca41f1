using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one clip from lib by swapping the main texture of the shared material, so every object
/// using that material changes too.
/// </summary>
public class spriteEngine : MonoBehaviour {
	
	//global vars, set up the artist interface
	[HideInInspector]
	public bool libPopulated;
	[HideInInspector]
	public bool clipLoaded;
		
	/// <summary>
	/// For this and the four mouse values, 0 means no clip and n selects lib[n-1]; libNames starts
	/// with "None", so libNames[n] names the same clip.
	/// </summary>
	[HideInInspector]
	public int defaultVal = 0;
	[HideInInspector]
	public int mouseEnterVal = 0;
	[HideInInspector]
	public int mouseDownVal = 0;
	[HideInInspector]
	public int mouseUpVal = 0;
	[HideInInspector]
	public int mouseExitVal = 0;
	
	[HideInInspector]
	public string[] libNames = new string[] {"None"};
	
	//set up out lib of timeline objects
	public timeline[] lib;
	
	//private playback variables
	[HideInInspector]
	public Texture2D[] frames;
	private float currentFrameRate;
	private bool playInverted;
	private int previewCounter = 0;
	private int currentlyLoadedLib;
	
	// Use this for initialization
	public void Start () {
		
		// With a default of 0 nothing is loaded, and playClip runs on whatever frames already
		// holds.
		if(defaultVal > 0)
		loadFrames(defaultVal-1);
		
		StartCoroutine(playClip());
		
	}
	
	//add a clip to the lib
	public void addClip(UnityScript.Lang.Array a, string n, float fr){
		
		//if no name is set default it
		if(n == string.Empty){
			
			n = "Default";
			
		}
		
		Texture2D[] t = new Texture2D[a.length];
		
		t = (Texture2D[])a.ToBuiltin(typeof(Texture2D));
		
		//create a new timeline obj
		var newClip = new timeline(n,t,fr);
		
		//see if we have a lib to apend to, or create a new one
		var index = 0;
		UnityScript.Lang.Array timelineBuffer;
		// The existing lib is copied into a growable array, the clip is pushed, and the result is
		// converted back, so the new clip sits at the last index.
		if(lib != null){
			
			MonoBehaviour.print("add to lib");
			
			timelineBuffer = new UnityScript.Lang.Array((IEnumerable)lib);
			timelineBuffer.Push(newClip);
			lib = new timeline[timelineBuffer.length];
			lib = (timeline[])timelineBuffer.ToBuiltin(typeof(timeline));
			
			index = lib.Length - 1;
			
		}
		
		else{
			
			MonoBehaviour.print("create lib");
			
			lib = new timeline[1];
			index = 0;
			
		}
		
		lib[index] = newClip;
		libPopulated = true;
		
		//and add the name of the clip so that the artist can select it
		var namesBuffer = new UnityScript.Lang.Array((IEnumerable)libNames);
		namesBuffer.Push(n);
		libNames = new string[namesBuffer.length];
		libNames = (string[])namesBuffer.ToBuiltin(typeof(string));
		
	}
	
	//load the frame contents into current play buffer
	public void loadFrames(string n){
		
		//find the correct lib entry and load the relevent graphics
		for(int i = 0; i<lib.Length; i++)
		{
			
			if(lib[i].name == n){
			
			// Every entry with this name is loaded in turn, so the last match wins.
			loadFrames(i);
			
			}
			
		}
		
	}
	
	/// <summary>
	/// This stops all coroutines, so callers must restart playClip afterwards, as the mouse
	/// handlers do.
	/// </summary>
	public void loadFrames(int i){
		
		//stop any existing clip and load in the new one
		StopAllCoroutines();
		frames = new Texture2D[lib[i].textures.Length];
		frames = lib[i].textures;
		
		currentFrameRate = lib[i].frameRate;
		
		clipLoaded = true;
		
		currentlyLoadedLib = i;
		
	}
	
	//play the currently loaded clip
	public IEnumerator playClip(){
		
		//determine how long frame should last
		float timePerFrame =  1/currentFrameRate;
		
		previewCounter = 0;
		
		//go through each frame
		while(previewCounter < frames.Length){
			
			//update texture
			updateTexture();
			
			yield return new WaitForSeconds(timePerFrame);
			
			//check looping conditions
			handleLoopType();
			
			//subtract the added amount if were playing inverted
			if(playInverted){
				
				// With the +1 below, this nets one frame backwards.
				previewCounter -= 2;
				
			}
			
			//add the frame forward!
			previewCounter += 1;
				
		}

		
	}
	
	//assign the texture to the correct texture material
	public void updateTexture(){
		
		//select the correct renderer to place the textures on - currently using the sharedMaterial
		renderer.sharedMaterial.mainTexture = frames[previewCounter];
		
	}
	
	/// <summary>
	/// For looping clips the counter is set back on the last frame so that, once advanced, playback
	/// resumes at frame 0. Clips with neither looping nor yoyo stop once the counter passes the
	/// last frame. A yoyo clip keeps playing backwards from its last frame until it reaches frame 0.
	/// </summary>
	public void handleLoopType(){
		
		//always assume that will play check inverted options, unless a yoyo is on its way back
		if(lib[currentlyLoadedLib].eLoopType != loopType.yoyo)
			playInverted = false;
		
		print("laoded" +currentlyLoadedLib);
		//check to see if we should change settings based on clip loop options (for graphics purposes we dont need the play once setting)
		if(lib[currentlyLoadedLib].eLoopType == loopType.looping && previewCounter == frames.Length-1){
			
			previewCounter = -1;
			
		}
		//if a clip is meant to be playing yoyo we set up to play backwards
		if(lib[currentlyLoadedLib].eLoopType == loopType.yoyo){
			
			if(previewCounter == frames.Length-1){
				
				playInverted = true;
				
			}
			
			if(previewCounter == 0){
				
				playInverted = false;
				
			}
			
		}
		
	}
	
	//handy function to get the number of frames of the animation
	public int getReelLength(){
		
		//send back length of the animation
		return frames.Length; 
		
	}
	
	//return array of textures, allows artist to preview graphic sequence before animation begins
	public Texture2D[] getFrames(){
		
		return frames; 
		
	}
	
	//mouse functionality (basic support for mouse controlled situations, tweakables via designer)
	public void OnMouseDown() {
		
		// Each mouse handler leaves the current clip running when its value is 0. Otherwise it
		// loads the clip and restarts playClip, because loadFrames stopped it.
		if(mouseDownVal ==0){
			return;	
		}	
		
		loadFrames(mouseDownVal-1);
		StartCoroutine(playClip());
	}
	public void OnMouseUp() {
		
		if(mouseUpVal ==0){
			return;	
		}
		
		loadFrames(mouseUpVal-1);
		StartCoroutine(playClip());
	}
	public void OnMouseEnter() {
		
		if(mouseEnterVal ==0){
			return;	
		}
		
		loadFrames(mouseEnterVal-1);
		StartCoroutine(playClip());
	}
	
	public void OnMouseExit() {
		
		if(mouseExitVal ==0){
			return;	
		}
		
		loadFrames(mouseExitVal-1);
		StartCoroutine(playClip());
	}
}
