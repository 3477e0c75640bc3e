/*
 * Runs the combat side of an AI car. Each frame it sizes a power bar, casts a ray ahead and fires
 * a pair of shots after the ray stays on a front or rear collider for 0.2 seconds. Projectile hits
 * lower power and send jerk, rljerk or crashh messages to the same object. Trigger volumes send
 * checkpoint messages and set check at a Finish tag.
 */
using UnityEngine;
using System.Collections;

public class ai_car : MonoBehaviour
{	
	public GameObject fire1;
	public GameObject fire2;
	public GameObject spawnPoint1;
	public GameObject spawnPoint2;
	public GameObject spawnPoint3;
	public GameObject spawnPoint4;
	public GameObject speedBar;
	/// <summary>
	/// Health from 0 to 0.5; 0.5 is the bar's full x scale.
	/// </summary>
	private float power=.5f;
	private bool can_fire;
	/// <summary>
	/// Set once power reaches zero; it stops fire1_call from spawning shots.
	/// </summary>
	private bool crash;
	float aimTime=0;
	public int check = 0;
	RaycastHit hit;
	// Use this for initialization
	void Start (){
	}
	
	// Update is called once per frame
	void Update ()
	{

		// The clamp keeps the bar in range after damage pushes power below zero.
		power=Mathf.Clamp(power,0,.5f);
		speedBar.transform.localScale=new Vector3(power,speedBar.transform.localScale.y,speedBar.transform.localScale.z);
		// Keeps the bar's left edge fixed with x = scale * 2.1 - 1.05: full power 0.5 gives 0, and
		// zero power gives -1.05.
		speedBar.transform.localPosition=new Vector3(speedBar.transform.localScale.x*2.1f-1.05f,speedBar.transform.localPosition.y,speedBar.transform.localPosition.z);
		hit=new RaycastHit();
		Debug.DrawRay(transform.TransformPoint(Vector3.forward * 3),transform.TransformDirection(Vector3.forward)*100, Color.green);
		
		// The ray starts 3 units ahead along local forward and reaches 100 units; because hit was
		// reset above, a miss leaves hit.transform null.
		Physics.Raycast(transform.TransformPoint(Vector3.forward * 3), transform.TransformDirection(Vector3.forward),out hit,100);
		if (hit.transform) {
				
				if(hit.collider.gameObject.name.Contains("frontcol") || hit.collider.gameObject.name.Contains("rearcol"))
				{
					// Aim time builds only while the ray hits a front or rear collider; any other
					// hit resets it, but a frame with no hit leaves it unchanged.
					aimTime+=Time.deltaTime;
					if (aimTime>=.2f)
					{
						aimTime=0;
						StartCoroutine (fire1_call ());
					}
				}
				else
					aimTime=0;
			}
				}
				
		/// <summary>
		/// Spawns fire1 at spawnPoint1, waits 0.2 s, then spawns it at spawnPoint2. Each shot is
		/// pitched at the car's x angle plus 2 for long, plus 1 for white, or minus 1 otherwise.
		/// crash is checked only at the start.
		/// </summary>
		public	IEnumerator fire1_call ()
				{
				if (!crash) {
		if (gameObject.name.Contains ("long")) {
				Instantiate (fire1, spawnPoint1.transform.position, Quaternion.Euler (transform.eulerAngles.x + 2, transform.eulerAngles.y, transform.eulerAngles.z));
				yield return new WaitForSeconds (.2f);
				
				Instantiate (fire1, spawnPoint2.transform.position, Quaternion.Euler (transform.eulerAngles.x+2, transform.eulerAngles.y, transform.eulerAngles.z));
			}
		else if (gameObject.name.Contains ("white")) {
				Instantiate (fire1, spawnPoint1.transform.position, Quaternion.Euler (transform.eulerAngles.x + 1, transform.eulerAngles.y, transform.eulerAngles.z));
				yield return new WaitForSeconds (.2f);
				
				Instantiate (fire1, spawnPoint2.transform.position, Quaternion.Euler (transform.eulerAngles.x+1, transform.eulerAngles.y, transform.eulerAngles.z));
				} else {
				Instantiate (fire1, spawnPoint1.transform.position, Quaternion.Euler (transform.eulerAngles.x - 1, transform.eulerAngles.y, transform.eulerAngles.z));
				yield return new WaitForSeconds (.2f);
				
				Instantiate (fire1, spawnPoint2.transform.position, Quaternion.Euler (transform.eulerAngles.x-1, transform.eulerAngles.y, transform.eulerAngles.z));
				}
				}
				}
	
	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.name.Contains ("mgun")) {
			gameObject.SendMessage("jerk");
			power-=.02f;
			if(power<=0){
				crash=true;
				gameObject.SendMessage("crashh");
				
			}		
		} else if (other.gameObject.name.Contains ("rl_bullet")) {
			gameObject.SendMessage("rljerk");
			power-=.2f;
			if(power<=0){
				crash=true;
				gameObject.SendMessage("crashh");
				
			}
		}
	}

void  OnTriggerEnter(Collider other){
	if (other.gameObject.name.Contains ("next_target_2")) {
		gameObject.SendMessage("sec_target");
	}
	else if (other.gameObject.name.Contains ("next_target_3")) {
		gameObject.SendMessage("thi_target");	
	}
	else if(other.gameObject.name.Contains ("next_target_1")) {
		gameObject.SendMessage("fir_target");
	}
	
	if(other.gameObject.tag=="Finish")
		check = 1;
}
}
