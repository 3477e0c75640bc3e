/*
 * Draws a single end screen from a 1280x800 reference layout, with a button that reloads
 * FinalTrack and a button that quits the application.
 */
using UnityEngine;

public class ResultMenu : MonoBehaviour
{
	float native_width = 1280;
	float native_height = 800;
	int scrn=0;
	int mode_num;

	public Texture title;

	public Texture selected;
	public Texture select;
	public Texture bg;
	public Texture sel_mode;
	public GUIStyle  playAgain;
	public GUIStyle  more;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	void OnGUI (){
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(rx,ry,1));
		if (scrn==0 ){
			GUI.DrawTexture(new Rect (0, 0, native_width, native_height), bg);
			// The title is drawn 150 units larger than its texture on each axis; a 600x200 texture
			// fills 750x350 from point 300,50.
			GUI.DrawTexture(new Rect  (300,50,title.width+150, title.height+150), title);

			if(GUI.Button(new Rect (407, 410, 466, 136),"",playAgain)){
				Application.LoadLevel("FinalTrack");
			}
			if(GUI.Button(new Rect (407, 550, 466, 136),"",more)){
				Application.Quit();
			}

			
		}
	}
}
