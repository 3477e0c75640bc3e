using UnityEngine;

/// <summary>
/// Resets the chosen car to index 0 and reloads the race track.
/// </summary>
public class Finish : MonoBehaviour {
public GUIStyle buttonStyle;
	void OnGUI () {

		if (GUI.Button(new Rect (0,0, 150, 150),"",buttonStyle)) {

			
			PlayerPrefs.SetInt("carnum", 0);
			Application.LoadLevel("FinalTrack");
		}

	}
	
	// Update is called once per frame
	void Update () {
	}
}
