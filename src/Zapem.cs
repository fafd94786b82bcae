/*
 * Shows this object while the parent DroidAI is aggro and hides it 0.3 s after that ends. A player
 * touch reverses the player's speed limits, stops the droid, sets it recharging and shows the
 * stars. Five seconds later zapcure restores the speed and hides the stars, and two seconds after
 * that robotready frees the droid.
 */
using UnityEngine;

public class Zapem : MonoBehaviour {

	public GameObject playertit;
	private int loopstate = 0;
	public GameObject stars;
	public Transform clone;

	void Start () {
	
	}
	
	void Update () {

			if (transform.parent.gameObject.GetComponent<DroidAI>().aggro) {
				transform.renderer.enabled = true;
				CancelInvoke ("electrooff");
			} else if (!IsInvoking ("electrooff")) {
				Invoke ("electrooff", 0.3f);
			}
	
	}	
	
	void OnTriggerEnter2D (Collider2D other) {
		
		switch (other.transform.tag)
		{
		case "Player":
			
			// loopstate stays 1 from the hit until robotready, so another touch during those 7
			// seconds does nothing.
			if (loopstate == 0) {
				Invoke ("zapstatus", 0f); //reversing status effect
				loopstate = 1;
			}
			
			break;
			
		default:
			
			break;
		}
	}

	void zapstatus(){
		
		//electric red/substract power
		playertit.gameObject.GetComponent<PlayerControl>().minVelocity = -0.5f; //reverse speed
		playertit.gameObject.GetComponent<PlayerControl>().maxVelocity = -5f;
	
		//freeze master robot
		
		transform.parent.gameObject.GetComponent<DroidAI>().aggro = false; //stop follow player
		transform.parent.gameObject.GetComponent<DroidAI>().recharging = true;
		
		stars.SetActive(true); //electrocute
		
		Invoke ("zapcure", 5f); //happens affter 5
		
		if (!audio.isPlaying) {
			audio.Play();
			
		}
		
	}
	
	void zapcure(){
		
		
		playertit.gameObject.GetComponent<PlayerControl>().minVelocity = 0.5f; //reset speed
		playertit.gameObject.GetComponent<PlayerControl>().maxVelocity = 4f;
		stars.SetActive(false);

		Invoke ("robotready", 2f); //happens affter 2
		
	}
	
	void robotready()
	{
		transform.parent.gameObject.GetComponent<DroidAI>().recharging = false;
		loopstate = 0; //ready for next hit
	}

	void electrooff()
	{
		transform.renderer.enabled = false;
	}
}
