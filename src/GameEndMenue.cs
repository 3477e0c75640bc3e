/*
 * Counts entries into this trigger for each racer and ends the race once one racer reaches two.
 * The player's car, tagged MyCar, loads SuccessMenue; any of four AI cars, matched by exact name,
 * loads EndMenue.
 */
using UnityEngine;

public class GameEndMenue : MonoBehaviour {
		public int laps1;
	public int laps2;
	public int laps3;
	public int laps4;
	public int laps5;
	// Use this for initialization
	void Start () {
		laps1=0;
		laps2=0;
		laps3=0;
		laps4=0;
		laps5=0;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="MyCar"){
			laps1=laps1+1;
			// The test is equality, so the scene loads on the racer's second entry.
			if(laps1==2)
				Application.LoadLevel("SuccessMenue");
			
		}
		else if(col.gameObject.name=="ai_long car"){
			laps2=laps2+1;
			if(laps2==2)
				Application.LoadLevel("EndMenue");
		}
		else if(col.gameObject.name=="ai_yellow cab"){
			laps3=laps3+1;
			if(laps3==2)
				Application.LoadLevel("EndMenue");
		}
		else if(col.gameObject.name=="ai_white car"){
			laps4=laps4+1;
			if(laps4==2)
				Application.LoadLevel("EndMenue");
		}
		else if(col.gameObject.name=="ai_suv"){
			laps5=laps5+1;
			if(laps5==2)
				Application.LoadLevel("EndMenue");
		}
	}
}
