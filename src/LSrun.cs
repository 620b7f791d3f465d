/*
 * Spawns copies of a lightning prefab at a start transform and hands each one the width, speed,
 * child-count and flare settings chosen in an on-screen options window. The middle and right mouse
 * buttons set the string state to "start" and "stop", while the RUN button toggles between them.
 * Update spawns whenever the state is "start" and the cooldown held in start_time has run out. In
 * one-shot mode the state drops back to "stop" after a single spawn.
 */
using UnityEngine;

public class LSrun : MonoBehaviour {

    public Transform start; 	//Start position
	public GameObject finish;	//(optional) End position
	public GameObject Ls;  		//Prefab lightning + flare
	public float start_time; 	//Start time, for Repeat
	public float finish_time; 	//End time
	public float time;  		//Time, for Repeat
	private string LSt = "stop";//For repeat and GUI

	public string menu = "On";
	public Rect windowRect = new Rect(Screen.width - 180, 20, 180, 424);
	
	public float parent_start_width = 2f;
	public float parent_end_width = 2f;
	private float speed_lightning = 100f;
	private bool one_shot = true;
	private bool toggle_flare = true;
	private int max_child_lightning = 2;



      void Start() {
		// Places the 180-wide window against the screen's right edge. For example, on a 1920-wide
		// screen it starts at x 1740.
		windowRect = new Rect(Screen.width - 180, 20, 180, 424);
		
      }
	
	void Update () {
		//Run button: middle mouse button
		if (Input.GetMouseButton(2) && LSt != "start") {
			LSt = "start";
			}
			
		//Stop button: right mouse button
		if (Input.GetMouseButton(1) && LSt == "start") {
			LSt = "stop";
			}
		
		// CreateLS sets start_time to now plus 0.5 s, and this test allows a spawn 0.1 s early. So
		// repeats come about every 0.4 s: a spawn at 10.0 s is followed by one just after 10.4 s.
		if (LSt == "start" && (start_time - 0.1f) < Time.time) {
			CreateLS();
			if (one_shot == true){
				LSt = "stop";
			}
			}
	}
	
	//CreateLS
	void CreateLS() {
		GameObject lightning = Instantiate(Ls, start.transform.position, start.transform.rotation);
		// The slider values are copied into the new instance before its own Start reads them for
		// its trail widths.
		lightning.GetComponent<LeS>().finish = finish;
		lightning.GetComponent<LeS>().start_width = parent_start_width;
		lightning.GetComponent<LeS>().end_width = parent_end_width;
		lightning.GetComponent<LeS>().speed = speed_lightning;
		lightning.GetComponent<LeS>().max_child = max_child_lightning;
		
		if (toggle_flare == false){
			lightning.GetComponent<LensFlare>().enabled = false;
		}
		
		start_time = Time.time+0.5f;
	}

      void OnGUI() {
		if (menu == "On") {
			windowRect = GUI.Window(0, windowRect, DoMyWindow, "options");
			}
      }
      
      void DoMyWindow(int windowID) {
			GUI.Label (new Rect (5, 20, 170, 30), "Parent start width =" + parent_start_width);
			parent_start_width = GUI.HorizontalSlider (new Rect (5, 50, 165, 30), parent_start_width, 0.1f, 15f);
		
			GUI.Label (new Rect (5, 80, 170, 30), "Parent end width =" + parent_end_width);
			parent_end_width = GUI.HorizontalSlider (new Rect (5, 110, 165, 30), parent_end_width, 0.1f, 15f);
		
			GUI.Label (new Rect (5, 140, 170, 30), "Speed lightning =" + speed_lightning);
			speed_lightning = GUI.HorizontalSlider (new Rect (5, 170, 165, 30), speed_lightning, 0, 200f);
		
			GUI.Label (new Rect (5, 200, 200, 30), "Max child lightning =" + max_child_lightning);
			// The cast truncates the slider value, so 6 is reached only at the far right end.
			max_child_lightning = (int)GUI.HorizontalSlider (new Rect (5, 230, 165, 30), max_child_lightning, 0, 6);

		
			toggle_flare = GUI.Toggle(new Rect(105, 360, 50, 30), toggle_flare, "Flare ");
		
			one_shot = GUI.Toggle (new Rect(5,360,100,30), one_shot, "One shot ");
		
		
		if (GUI.Button (new Rect (5, 390, 165, 30), "RUN")) {
				// Unlike the mouse buttons, the RUN button flips the state both ways.
				if (LSt != "start") {
					LSt = "start";
				}
				else {LSt = "stop";}
			}
	}
}
