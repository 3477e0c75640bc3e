/*
 * Pushes the projectile forward with one force on Start and plays a fire sound; it plays an impact
 * sound on every collision.
 */
using UnityEngine;

public class bullet_sript : MonoBehaviour {
	public AudioClip fireSound;
	public AudioClip impactSound;
	// Use this for initialization
	void Start () {
		rigidbody.AddForce(transform.TransformDirection(Vector3.forward)*30000);
		PlayFireSound();
	}
	void OnCollisionEnter (Collision other){
		PlayImpactSound();
	}
	
	void PlayImpactSound(){
		audio.PlayOneShot (impactSound);
	}
	void PlayFireSound(){
		audio.PlayOneShot (fireSound);
	}
}
