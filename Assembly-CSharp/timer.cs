using UnityEngine;

/// <summary>
/// Shows the time since startTimer on the TextMesh of the object named "timer".
/// </summary>
public class timer : MonoBehaviour {
	
	public string textTime;
	
	//timer run variables
	private float startTime;
	
	private TextMesh timerLabel;
	private bool running;
	
	// Update is called once per frame
	public void Update () {
		
		// The label is looked up each frame until it is found.
		if(!timerLabel)
		timerLabel = (TextMesh)GameObject.Find("timer").GetComponent(typeof(TextMesh));
		
		//clock timer
		if(running){
		
        float t = Time.time-startTime;
        // For example, t = 125.7 gives 2 min and 5 s, shown as "02:05".
        int min = (int)(t / 60); //Divide the guiTime by sixty to get the minutes.
        int sec = (int)(t % 60); //Use the euclidean division for the seconds.
		
		textTime = string.Format ("{0:00}:{1:00}",min, sec);
		
		//update the label!
		timerLabel.text = "TIMER: " + textTime;
		}
	}
	
	public void startTimer(){
		
		startTime = Time.time;
		running = true;
		
	}
	
	public void stopTimer(){
		
		print("stop timer!");
		running = false;
		
	}
	
	public TextMesh getTimerLabel(){
		
		return timerLabel;
		
	}
	
}
