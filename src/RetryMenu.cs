/*
 * Draws one screen from a 1280x800 reference layout: a title image, a button that reloads
 * FinalTrack and a button that quits.
 */
using UnityEngine;
public class RetryMenu : MonoBehaviour {
	int scrn=0;
	float native_width = 1280;
	float native_height = 800;
	public Texture title;
	public Texture selected;
	public Texture select;
	public Texture bg;
	public Texture sel_mode;
	public GUIStyle  playAgain;
	public GUIStyle  more;
	int mode_num;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnGUI (){
		float rx = Screen.width / native_width;
		// On an 800x480 screen rx is 0.625 and ry is 0.6, so the 466-wide buttons come out about
		// 291 pixels wide.
		float ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(rx,ry,1));
		if (scrn==0 ){
			GUI.DrawTexture(new Rect (0, 0, native_width, native_height), bg);
			GUI.DrawTexture(new Rect  (250,80,900, 400), title);
			if(GUI.Button(new Rect (407, 410, 466, 136),"",playAgain)){
				Application.LoadLevel("FinalTrack");
			}
			if(GUI.Button(new Rect (407, 550, 466, 136),"",more)){
				Application.Quit();
			}
			
			
		}
		
	}
}
