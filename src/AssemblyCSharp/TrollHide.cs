/*
 * Moves this object along its offsets while the player is inside its trigger and back when the
 * player leaves; entry also plays a rate-limited sound, and exit sets the Animator's "unhide"
 * flag.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class TrollHide : MonoBehaviour
	{

		private Animator anim;
		public float offsetx;
		public float offsety;
		private bool hiding;
		private bool unhiding;
		private Vector3 currentdir;
		/// <summary>
		/// Progress counter stepped by 0.01 per frame: from 0 the hide move lasts about 60 frames
		/// to reach 0.6, and unhiding stops at 0.05 or below.
		/// </summary>
		private float valuehide;

		private float soundDelay = 10f;
		private float nextSound = 0f;

		void Start ()
		{
			anim = GetComponent<Animator> ();
		}
	
		void Update ()
		{
			if (hiding && (valuehide < 0.6)) {

				valuehide += 0.01f;
				transform.position += transform.up * offsety * Time.deltaTime;
				transform.position += transform.right * offsetx * Time.deltaTime;

			}
		
		if (unhiding && (valuehide > 0.05)) {

			valuehide -= 0.01f;
			transform.position += transform.up * -offsety * Time.deltaTime;
			transform.position += transform.right * -offsetx * Time.deltaTime;

		}

		}		
	
		void OnTriggerEnter2D (Collider2D other)
		{
		
			switch (other.transform.tag) {
			case "Player":

				// soundDelay limits the sound to once per 10 seconds, however often the player
				// enters.
				if (Time.time > nextSound) 
		{
			nextSound = Time.time + soundDelay;
			if (!audio.isPlaying) {
					audio.Play ();
			}
		}

				// Clearing unhiding first keeps the two moves from both running and cancelling
				// each other in one frame.
				unhiding = false;
				hiding = true;
			
				break;

			default:

				break;
			}
		}

		void OnTriggerExit2D (Collider2D other)
		{
		
			switch (other.transform.tag) {
			case "Player":
			
				anim.SetBool ("unhide", true);
				hiding = false;
				unhiding = true;
			
			break;

			default:

				break;
			}
		}
	}
}
