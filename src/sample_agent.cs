/*
 * Steers a NavMeshAgent toward one of three targets, picked by the fir_target, sec_target and
 * thi_target messages. Each frame it raises acceleration by a step chosen from the object's name,
 * up to 50. jerk and rljerk knock the car upward and pause the agent for 0.2 s, and crashh stops
 * it for good.
 */
using UnityEngine;
using System.Collections;
public class sample_agent : MonoBehaviour {

	private Transform target;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	private NavMeshAgent agent;
	public GameObject aag;
	private GameObject crashEffect;
	private bool hurt;
    private bool crash;


	// Use this for initialization
	void Start ()
	{
		target = target1;
		agent = GetComponent ("NavMeshAgent") as NavMeshAgent;
	}
IEnumerator jerk(){
		hurt=true;
		agent.enabled=false;
		// Acceleration drops to zero after each hit, so the ramp starts over.
		agent.acceleration=0;
		rigidbody.AddForce(transform.TransformDirection(Vector3.up)/5,ForceMode.Impulse);
		yield return new WaitForSeconds(.2f);
		hurt=false;
		agent.enabled=true;
	}

	void crashh(){
        if (!crash)
        {
            crashEffect = (GameObject)Instantiate(aag, transform.position, Quaternion.identity);
            crashEffect.transform.parent = gameObject.transform;
            crashEffect.transform.localPosition = Vector3.zero;
        }
        crash = true;
	}
	IEnumerator rljerk(){
		hurt=true;
		agent.enabled=false;
		agent.acceleration=0;
		
		rigidbody.AddForce(transform.TransformDirection(Vector3.up),ForceMode.Impulse);
		yield return new WaitForSeconds(.2f);
		hurt=false;
	agent.enabled=true;
	}

	void fir_target(){
		target = target1;

	}
	void sec_target(){
		target = target2;
	}
	void thi_target(){
		target = target3;
	}


	// Update is called once per frame
	void Update ()
	{
        // Once crashed, these lines run every frame, so the agent stays disabled even after a jerk
        // re-enables it.
        if (crash) {
			hurt=true;
		agent.enabled=false;
		agent.acceleration=0;
		}
		if(!hurt){
		if(gameObject.name.Contains("mastang"))
		agent.acceleration+=.08f;
		else if(gameObject.name.Contains("suv"))
		agent.acceleration+=.1f;
		else if(gameObject.name.Contains("long") )
		agent.acceleration+=.1f;
		else if(gameObject.name.Contains("white") )
		agent.acceleration+=.1f;
		else if(gameObject.name.Contains("yellow") )
		agent.acceleration+=.1f;
		agent.acceleration=Mathf.Clamp(agent.acceleration,0,50);
		
		agent.SetDestination (target.position);
		}
		
		
	}
}
