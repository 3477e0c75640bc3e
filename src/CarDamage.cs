/*
 * Handles hits from projectiles, told apart by the name of the other object: each hit pushes the
 * car with an impulse, lowers its power and reports the new value in a power_get message.
 */
using UnityEngine;

public class CarDamage : MonoBehaviour {
	private float power=.5f;
	public GameObject uiPanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter (Collision other){
		if (other.gameObject.name.Contains ("mgun")) {
			rigidbody.AddForce(0,10000,0,ForceMode.Impulse);
			power-=.02f;
			gameObject.SendMessage("power_get",power);
		}else if (other.gameObject.name.Contains ("rl_bullet")) {
			rigidbody.AddForce(transform.TransformDirection(Vector3.up),ForceMode.Impulse);
			power-=.2f;
			gameObject.SendMessage("power_get",power);
		}
	}
}
