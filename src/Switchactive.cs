/*
 * On the player's first entry, turns this sprite and the locklink sprite green, rotates this
 * object 180 degrees and plays its sound; activer then blocks any repeat.
 */
using UnityEngine;

public class Switchactive : MonoBehaviour {

	public bool activer;
	public Transform locklink;
	
	void Start () {

	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D other) {

	switch (other.transform.tag)
	{
		case "Player":
		
			if(!activer){
			GetComponent<SpriteRenderer>().color = Color.green;
			locklink.GetComponent<SpriteRenderer>().color = Color.green;
			transform.Rotate(0, 0, 180);
			activer = true;
			audio.Play();
			}
				
		break;

		default:

		break;
	}
	}
}
