/*
 * Pushes the player along this object's right axis on each physics step inside the trigger and
 * plays a looping sound whose volume rises 0.15 per second up to 0.5. Leaving stops the loop, and
 * fadeOut lowers the volume from 0.5 to 0 over half a second.
 */
using UnityEngine;
using System.Collections;

public class Windforce : MonoBehaviour {
	 
	bool inside = false;
	public float winduforce = 0.001f;
	
	
	void OnTriggerEnter2D(Collider2D other) {
		
		if (inside == true) { return; }
		
		if (other.CompareTag("Player")) {
			
			inside = true;
			// Starting and stopping fadeOut by name lets a re-entry cancel a fade that is still
			// running.
			StopCoroutine ("fadeOut");

			if (!audio.isPlaying) {
				audio.loop = true;
				audio.Play ();

			}
	}
}
	
	void OnTriggerExit2D(Collider2D other) {
		

		if (other.CompareTag("Player")) {
			
			inside = false;
			
			audio.loop = false;
		
			StartCoroutine ("fadeOut");
			}


		
	}
	
	void OnTriggerStay2D(Collider2D other) {
		
		if (other.CompareTag("Player")) {
			   
			other.rigidbody2D.AddForce(transform.right * winduforce);

			if (audio.volume < 0.5f) {
				audio.volume += Time.deltaTime * 0.15f;
			}

		}
		
	}
	
	IEnumerator fadeOut () {
		float t = 0;

		while (t < 0.5f) {
			t += Time.deltaTime;
			audio.volume = 0.5f - t;
			yield return null;
		}
	}
}
