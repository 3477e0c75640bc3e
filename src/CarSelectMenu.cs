/*
 * Draws a menu in immediate-mode GUI, laid out at 1280x800 and scaled to the screen: a title
 * screen with play, quit, music and sound toggles, then a mode picker, then a car picker. The car
 * picker stores the chosen car index in PlayerPrefs and loads FinalTrack. The integer scrn picks
 * which screen OnGUI draws, and the buttons move it up or down by one. The music and sound flags
 * live in PlayerPrefs, so they persist between sessions.
 */
using UnityEngine;
public class CarSelectMenu : MonoBehaviour {
	/// <summary>
	/// Reference resolution; every Rect below is written in these units and scaled to the real
	/// screen in OnGUI.
	/// </summary>
	float native_width = 1280;
	float native_height = 800;
	/// <summary>
	/// Current screen: 0 title, 1 mode select, 2 car select.
	/// </summary>
	int scrn=0;
	public Texture title;

	public Texture selected;
	public Texture select;
	public Texture bg;
	public Texture sel_mode;
	public GUIStyle  play;
	public GUIStyle  more;
	public GUIStyle  s_on;
	public GUIStyle  s_off;
	public GUIStyle  m_on;
	public GUIStyle  m_off;
	public GUIStyle  next;

	public GUIStyle  back;

	public GUIStyle  mode_dr;
	public GUIStyle  mode_ta;
	public GUIStyle  mode_sp;
	/// <summary>
	/// Chosen mode: 0 before any pick, then 1 to 3 for the three mode buttons from left to right;
	/// it only decides which marker is highlighted.
	/// </summary>
	int mode_num;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnGUI (){
		// Set the GUI matrix so the GUI will be scaled to all resolutions
		float rx = Screen.width / native_width;
		// Per-axis scale factors; a 1920x1080 screen gives rx 1.5 and ry 1.35, so the layout
		// stretches to fill the screen and does not keep its aspect ratio.
		float ry = Screen.height / native_height;
		
		// Putting the scale into GUI.matrix lets every later Rect use reference coordinates.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(rx,ry,1));
		
		if (scrn==0 ){
			
			GUI.DrawTexture(new Rect (0, 0, native_width, native_height), bg);
			//background
			GUI.DrawTexture(new Rect (300,0,900, 400), title);
			//title
			if(GUI.Button(new Rect (407, 450, 466, 136),"",play)){
				scrn=scrn+1;
			}//play button

			if(GUI.Button(new Rect (407, 590, 466, 136),"",more)){
				Application.Quit();
			}
			
			// PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows the m_on
			// button; a click stores the other value, which shows on the next OnGUI pass.
			if(PlayerPrefs.GetInt("music")==0){
				if(GUI.Button(new Rect (1160,560, 105, 105),"",m_on)){
					PlayerPrefs.SetInt ("music", 1);
				}
			}
			else if(PlayerPrefs.GetInt("music")!=0){
				if(GUI.Button(new Rect (1160,560, 105, 105),"",m_off)){
					PlayerPrefs.SetInt ("music", 0);
				}
			}
			//music button
			if(PlayerPrefs.GetInt("sound")==0){
				// The sound toggle works like the music one, with its own key.
				if(GUI.Button(new Rect (1160,680, 105, 105),"",s_on)){
					PlayerPrefs.SetInt ("sound", 1);
				}
			}
			
			
			else  if(PlayerPrefs.GetInt("sound")!=0){
				if(GUI.Button(new Rect (1160,680, 105, 105),"",s_off)){
					PlayerPrefs.SetInt ("sound", 0);
				}
			}
			//sound button
			
			
			
		} else if (scrn == 1) {
			
			GUI.DrawTexture(new Rect (0, 0, native_width, native_height), bg);
			// The mode header spans the full width at its own texture height.
			GUI.DrawTexture(new Rect  (0,0,native_width, sel_mode.height), sel_mode);
			if(GUI.Button(new Rect  (80,220, 343, 379),"",mode_dr)){
				mode_num=1;
				
			}
			if(GUI.Button(new Rect  (469,220, 343, 379),"",mode_ta)){
				mode_num=2;
				
			}
			if(GUI.Button(new Rect  (858,220, 343, 379),"",mode_sp)){
				mode_num=3;
				
			}
			if(mode_num==0){
				
				// Each marker is centred at x 250, 640 or 1040 and y 599 by subtracting half the
				// texture size; with mode 0, no marker is highlighted.
				GUI.DrawTexture(new Rect  (250-select.width/2,599-select.height/2, select.width, select.height), select);
				GUI.DrawTexture(new Rect  (640-select.width/2,599-select.height/2, select.width, select.height), select);
				GUI.DrawTexture(new Rect  (1040-select.width/2,599-select.height/2, select.width, select.height), select);
				
				
				
			}else if(mode_num==1){
				// The chosen marker swaps to the selected texture but keeps select's width and
				// height.
				GUI.DrawTexture(new Rect  (250-select.width/2,599-select.height/2, select.width, select.height), selected);
				GUI.DrawTexture(new Rect  (640-select.width/2,599-select.height/2, select.width, select.height), select);
				GUI.DrawTexture(new Rect  (1040-select.width/2,599-select.height/2, select.width, select.height), select);
				
				
			}else if(mode_num==2){
				GUI.DrawTexture(new Rect  (250-select.width/2,599-select.height/2, select.width, select.height), select);
				GUI.DrawTexture(new Rect  (640-select.width/2,599-select.height/2, select.width, select.height), selected);
				GUI.DrawTexture(new Rect  (1040-select.width/2,599-select.height/2, select.width, select.height), select);
				
				
			}else if(mode_num==3){
				GUI.DrawTexture(new Rect  (250-select.width/2,599-select.height/2, select.width, select.height), select);
				GUI.DrawTexture(new Rect  (640-select.width/2,599-select.height/2, select.width, select.height), select);
				GUI.DrawTexture(new Rect  (1040-select.width/2,599-select.height/2, select.width, select.height), selected);
				
				
			}
			
			if(GUI.Button(new Rect  (0,690, 240, 94),"",back)){
				
				
				scrn=scrn-1;
				
			}
			//prev screen button

			if(GUI.Button(new Rect  (1040,690, 240, 94),"",next)){
				
				
				// Next moves on to the car screen even while mode_num is still 0.
				scrn=scrn+1;
				
			}//next screen button
		}
		else if(scrn==2){
			GUI.DrawTexture(new Rect (0, 0, native_width, native_height), bg);

			if(GUI.Button(new Rect (0,0, 150, 150),"MUSTANG")){
				
				
				// PlayerPrefs holds the car index, 0 to 4, across the load of FinalTrack.
				PlayerPrefs.SetInt ("carnum", 0);
				Application.LoadLevel ("FinalTrack");
			}

			if(GUI.Button(new Rect (1130,0, 150, 150),"SUV")){
				
				
				PlayerPrefs.SetInt ("carnum", 1);
				Application.LoadLevel ("FinalTrack");
			}
			
			if(GUI.Button(new Rect (0,650, 150, 150),"Yellow Cab")){
				
				
				PlayerPrefs.SetInt ("carnum", 2);
				Application.LoadLevel ("FinalTrack");
			}
			
			if(GUI.Button(new Rect (1130,650, 150, 150),"White Car")){
				
				
				PlayerPrefs.SetInt ("carnum", 3);
				Application.LoadLevel ("FinalTrack");
			}
			
			if(GUI.Button(new Rect (565,325, 150, 150),"Long Car")){
				
				
				PlayerPrefs.SetInt ("carnum", 4);
				Application.LoadLevel ("FinalTrack");
			}
		}else if(scrn==3){
			if(GUI.Button(new Rect (0,0, 150, 150),"MUSTANG")){
				
				
				PlayerPrefs.SetInt ("carnum", 0);
				Application.LoadLevel ("FinalTrack");
			}
			if(GUI.Button(new Rect (1130,0, 150, 150),"SUV")){
				
				
				PlayerPrefs.SetInt ("carnum", 1);
				Application.LoadLevel ("FinalTrack");
			}
			if(GUI.Button(new Rect (0,650, 150, 150),"Yellow Car")){
				
				
				PlayerPrefs.SetInt ("carnum", 2);
				Application.LoadLevel ("FinalTrack");
			}
			if(GUI.Button(new Rect (1130,650, 150, 150),"White Car")){
				
				
				PlayerPrefs.SetInt ("carnum", 3);
				Application.LoadLevel ("FinalTrack");
			}
			if(GUI.Button(new Rect (565,325, 150, 150),"Long Car")){
				
				
				PlayerPrefs.SetInt ("carnum", 4);
				Application.LoadLevel ("FinalTrack");
			}
		}
	}
}
