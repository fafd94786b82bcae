/*
 * Builds the level-select screen from saved progress and flies a rocket between planets. Start
 * reads the "unlocked" preference, shows the planets, star ratings, rewards and best times earned
 * so far, places the rocket on one planet and starts MoveObject toward the next. When the flight
 * ends, GoToThisPlanet loads a scene chosen from the same preference. Update offers keys that
 * reset or overwrite that preference and reload scene 0, which runs Start again with the new
 * value.
 */
using UnityEngine;
using System.Collections;

public class StartMenuRocket : MonoBehaviour {

	/// <summary>
	/// Index-matched arrays: entry i of planets, stars, rewards and times belongs to the same
	/// level, and Start indexes them up to 3, so each needs at least four entries.
	/// </summary>
	public Transform[] planets;
	public GUITexture[] stars;
	public GameObject[] rewards;
	public GUIText[] times;
	public Texture[] lockedPlanets;
	/// <summary>
	/// Picked by a level's saved star count, e.g. "stars1" = 2 selects ratings[2], so there must be
	/// an entry for every count that can be stored, or the lookup throws.
	/// </summary>
	public Texture[] ratings;
	public Transform rocket;
	public Transform rocketRocket;
	/// <summary>
	/// World point where the current flight ends, set in Start before MoveObject begins.
	/// </summary>
	Vector3 rocketTarget;
	public float flyTime = 4.0f;

	/// <summary>
	/// True only from the start of a flight until MoveObject finishes it.
	/// </summary>
	bool rocketEnabled;

	void Start () {
		if( rocketEnabled ) {
			rocketEnabled = false;
		}

		// Initially hide all stars/times/rewards
		planets[1].guiTexture.enabled = false;
		// Index 0 of planets, stars and times is never hidden here, so planet 0 always shows.
		planets[2].guiTexture.enabled = false;
		planets[3].guiTexture.enabled = false;
		stars[1].guiTexture.enabled = false;
		stars[2].guiTexture.enabled = false;
		stars[3].guiTexture.enabled = false;
				
		// No branch below turns rewards[0] back on.
		rewards[0].SetActive(false);
		rewards[1].SetActive(false);
		rewards[2].SetActive(false);
		rewards[3].SetActive(false);
		
		times[1].enabled = false;
		times[2].enabled = false;
		times[3].enabled = false;
		
		// Unlock planets that the player has achieved
		if( PlayerPrefs.GetInt("unlocked", 0) > 0 ) {

			// Case n from 1 to 4 means n levels are unlocked. It removes GoPlanet from all four
			// planets, shows planets up to n (at most 3) and the stars, rewards and times of
			// levels 1 to n-1. From case 2 on it swaps lockedPlanets textures onto planets 0 to
			// n-1. It then flies the rocket from planet n-1 to planet n, with case 4 going from
			// planet 3 back to planet 0. Any other positive value except 999 leaves only the
			// hidden defaults.
			switch( PlayerPrefs.GetInt("unlocked", 0) ) {
				
			case 1:
				Destroy(planets[0].GetComponent<GoPlanet>());
				Destroy(planets[1].GetComponent<GoPlanet>());
				Destroy(planets[2].GetComponent<GoPlanet>());
				Destroy(planets[3].GetComponent<GoPlanet>());
				
				planets[1].guiTexture.enabled = true;
				planets[2].guiTexture.enabled = false;
				planets[3].guiTexture.enabled = false;
				stars[1].guiTexture.enabled = false;
				stars[2].guiTexture.enabled = false;
				stars[3].guiTexture.enabled = false;
		
				rewards[1].SetActive(false);
				rewards[2].SetActive(false);
				rewards[3].SetActive(false);
		
				times[1].enabled = false;
				times[2].enabled = false;
				times[3].enabled = false;
				
				// Planet positions are viewport coordinates. The position is turned into pixels,
				// offset by the centre of the planet's pixelInset and raised 10 in depth, then
				// turned into a world point in front of the camera. For example, viewport (0.5,
				// 0.5, 0) on an 800x600 screen with inset centre (0, 0) gives screen point (400,
				// 300, 10).
				Vector2 center = planets[0].guiTexture.pixelInset.center;
				Vector3 newpos = Camera.main.ViewportToScreenPoint(planets[0].position) + new Vector3(center.x, center.y, 10);
				rocket.position = Camera.main.ScreenToWorldPoint(newpos);

				center = planets[1].guiTexture.pixelInset.center;
				newpos = Camera.main.ViewportToScreenPoint(planets[1].position) + new Vector3(center.x, center.y, 10);
				rocketTarget = Camera.main.ScreenToWorldPoint(newpos);
		
				rocketEnabled = true;
		
				StartCoroutine(MoveObject(rocket.position, rocketTarget, flyTime));
				
				break;
			
			case 2:
				Destroy(planets[0].GetComponent<GoPlanet>());
				Destroy(planets[1].GetComponent<GoPlanet>());
				Destroy(planets[2].GetComponent<GoPlanet>());
				Destroy(planets[3].GetComponent<GoPlanet>());
		
				planets[1].guiTexture.enabled = true;
				planets[2].guiTexture.enabled = true;
				planets[3].guiTexture.enabled = false;
				stars[1].guiTexture.enabled = true;
				stars[2].guiTexture.enabled = false;
				stars[3].guiTexture.enabled = false;
		
				rewards[1].SetActive(true);
				rewards[2].SetActive(false);
				rewards[3].SetActive(false);
		
				times[1].enabled = true;
				times[2].enabled = false;
				times[3].enabled = false;
				
				planets[0].guiTexture.texture = lockedPlanets[0];
				planets[1].guiTexture.texture = lockedPlanets[1];
				
				stars[1].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars1", 0)];
		
				// The stored int is split into whole minutes and the remainder, e.g. time1 = 125
				// gives minutes 2 and seconds 125 - 120 = 5, shown as "02:05". A missing key shows
				// "00:00".
				int minutes1 = Mathf.FloorToInt(PlayerPrefs.GetInt("time1", 0) / 60F);
        		int seconds1 = Mathf.FloorToInt(PlayerPrefs.GetInt("time1", 0) - minutes1 * 60);
        		string niceTime1 = string.Format("{00:00}:{01:00}", minutes1, seconds1);
        		
		        times[1].text = niceTime1;

				// move rocket to level 2
				center = planets[1].guiTexture.pixelInset.center;
				newpos = Camera.main.ViewportToScreenPoint(planets[1].position) + new Vector3(center.x, center.y, 10);
				rocket.position = Camera.main.ScreenToWorldPoint(newpos);

				center = planets[2].guiTexture.pixelInset.center;
				newpos = Camera.main.ViewportToScreenPoint(planets[2].position) + new Vector3(center.x, center.y, 10);
				rocketTarget = Camera.main.ScreenToWorldPoint(newpos);
		
				rocketEnabled = true;
		
				StartCoroutine(MoveObject(rocket.position, rocketTarget, flyTime));
				break;
			
			case 3:
				Destroy(planets[0].GetComponent<GoPlanet>());
				Destroy(planets[1].GetComponent<GoPlanet>());
				Destroy(planets[2].GetComponent<GoPlanet>());
				Destroy(planets[3].GetComponent<GoPlanet>());
		
				planets[1].guiTexture.enabled = true;
				planets[2].guiTexture.enabled = true;
				planets[3].guiTexture.enabled = true;
				stars[1].guiTexture.enabled = true;
				stars[2].guiTexture.enabled = true;
				stars[3].guiTexture.enabled = false;
		
				rewards[1].SetActive(true);
				rewards[2].SetActive(true);
				rewards[3].SetActive(false);
		
				times[1].enabled = true;
				times[2].enabled = true;
				times[3].enabled = false;
				
				planets[0].guiTexture.texture = lockedPlanets[0];
				planets[1].guiTexture.texture = lockedPlanets[1];
				planets[2].guiTexture.texture = lockedPlanets[2];
				
				stars[1].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars1", 0)];
				stars[2].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars2", 0)];
		
				int minutes1x = Mathf.FloorToInt(PlayerPrefs.GetInt("time1", 0) / 60F);
        		int seconds1x = Mathf.FloorToInt(PlayerPrefs.GetInt("time1", 0) - minutes1x * 60);
        		string niceTime1x = string.Format("{00:00}:{01:00}", minutes1x, seconds1x);
        		
		        times[1].text = niceTime1x;
		
				int minutes2 = Mathf.FloorToInt(PlayerPrefs.GetInt("time2", 0) / 60F);
        		int seconds2 = Mathf.FloorToInt(PlayerPrefs.GetInt("time2", 0) - minutes2 * 60);
        		string niceTime2 = string.Format("{00:00}:{01:00}", minutes2, seconds2);

		        times[2].text = niceTime2;
				
				// rocket to level 3
				center = planets[2].guiTexture.pixelInset.center;
				newpos = Camera.main.ViewportToScreenPoint(planets[2].position) + new Vector3(center.x, center.y, 10);
				rocket.position = Camera.main.ScreenToWorldPoint(newpos);

				center = planets[3].guiTexture.pixelInset.center;
				newpos = Camera.main.ViewportToScreenPoint(planets[3].position) + new Vector3(center.x, center.y, 10);
				rocketTarget = Camera.main.ScreenToWorldPoint(newpos);
				rocketEnabled = true;
		
				StartCoroutine(MoveObject(rocket.position, rocketTarget, flyTime));
				
				break;
			
			case 4:
				Destroy(planets[0].GetComponent<GoPlanet>());
				Destroy(planets[1].GetComponent<GoPlanet>());
				Destroy(planets[2].GetComponent<GoPlanet>());
				Destroy(planets[3].GetComponent<GoPlanet>());
		
				planets[1].guiTexture.enabled = true;
				planets[2].guiTexture.enabled = true;
				planets[3].guiTexture.enabled = true;
				stars[1].guiTexture.enabled = true;
				stars[2].guiTexture.enabled = true;
				stars[3].guiTexture.enabled = true;
		
				rewards[1].SetActive(true);
				rewards[2].SetActive(true);
				rewards[3].SetActive(true);
		
				times[1].enabled = true;
				times[2].enabled = true;
				times[3].enabled = true;
				
				planets[0].guiTexture.texture = lockedPlanets[0];
				planets[1].guiTexture.texture = lockedPlanets[1];
				planets[2].guiTexture.texture = lockedPlanets[2];
				planets[3].guiTexture.texture = lockedPlanets[3];
				
				stars[1].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars1", 0)];
				stars[2].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars2", 0)];
				stars[3].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars3", 0)];
		
				int minutes1xx = Mathf.FloorToInt(PlayerPrefs.GetInt("time1", 0) / 60F);
        		int seconds1xx = Mathf.FloorToInt(PlayerPrefs.GetInt("time1", 0) - minutes1xx * 60);
        		string niceTime1xx = string.Format("{00:00}:{01:00}", minutes1xx, seconds1xx);
        		
		        times[1].text = niceTime1xx;
		
				int minutes2xx = Mathf.FloorToInt(PlayerPrefs.GetInt("time2", 0) / 60F);
        		int seconds2xx = Mathf.FloorToInt(PlayerPrefs.GetInt("time2", 0) - minutes2xx * 60);
        		string niceTime2xx = string.Format("{00:00}:{01:00}", minutes2xx, seconds2xx);

		        times[2].text = niceTime2xx;
				
				int minutes3xx = Mathf.FloorToInt(PlayerPrefs.GetInt("time3", 0) / 60F);
        		int seconds3xx = Mathf.FloorToInt(PlayerPrefs.GetInt("time3", 0) - minutes3xx * 60);
        		string niceTime3xx = string.Format("{00:00}:{01:00}", minutes3xx, seconds3xx);

		        times[3].text = niceTime3xx;

				// rocket back to the first planet
				center = planets[3].guiTexture.pixelInset.center;
				newpos = Camera.main.ViewportToScreenPoint(planets[3].position) + new Vector3(center.x, center.y, 10);
				rocket.position = Camera.main.ScreenToWorldPoint(newpos);

				center = planets[0].guiTexture.pixelInset.center;
				newpos = Camera.main.ViewportToScreenPoint(planets[0].position) + new Vector3(center.x, center.y, 10);
				rocketTarget = Camera.main.ScreenToWorldPoint(newpos);
				rocketEnabled = true;

				StartCoroutine(MoveObject(rocket.position, rocketTarget, flyTime));
				
				break;

			// DEBUGGER
			case 999:
				//unlock all the things!
				planets[1].guiTexture.enabled = true;
				planets[2].guiTexture.enabled = true;
				planets[3].guiTexture.enabled = true;
				stars[1].guiTexture.enabled = true;
				stars[2].guiTexture.enabled = true;
				stars[3].guiTexture.enabled = true;

				times[1].enabled = true;
				times[2].enabled = true;
				times[3].enabled = true;

				// The debug value re-enables GoPlanet on planets 1 to 3 instead of destroying it.
				// It starts no flight and swaps no textures, so no scene is loaded automatically.
				planets[1].GetComponent<GoPlanet>().enabled = true;
				planets[2].GetComponent<GoPlanet>().enabled = true;
				planets[3].GetComponent<GoPlanet>().enabled = true;

				stars[1].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars1", 0)];
				stars[2].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars2", 0)];
				stars[3].guiTexture.texture = ratings[PlayerPrefs.GetInt("stars3", 0)];

				rewards[1].SetActive(true);
				rewards[2].SetActive(true);
				rewards[3].SetActive(true);

				int minutes1xxx = Mathf.FloorToInt(PlayerPrefs.GetInt("time1", 0) / 60F);
	        	int seconds1xxx = Mathf.FloorToInt(PlayerPrefs.GetInt("time1", 0) - minutes1xxx * 60);
	        	string niceTime1xxx = string.Format("{00:00}:{01:00}", minutes1xxx, seconds1xxx);
        		
		        times[1].text = niceTime1xxx;
		
				int minutes2xxx = Mathf.FloorToInt(PlayerPrefs.GetInt("time2", 0) / 60F);
        		int seconds2xxx = Mathf.FloorToInt(PlayerPrefs.GetInt("time2", 0) - minutes2xxx * 60);
        		string niceTime2xxx = string.Format("{00:00}:{01:00}", minutes2xxx, seconds2xxx);

		        times[2].text = niceTime2xxx;
				
				int minutes3xxx = Mathf.FloorToInt(PlayerPrefs.GetInt("time3", 0) / 60F);
        		int seconds3xxx = Mathf.FloorToInt(PlayerPrefs.GetInt("time3", 0) - minutes3xxx * 60);
        		string niceTime3xxx = string.Format("{00:00}:{01:00}", minutes3xxx, seconds3xxx);

		        times[3].text = niceTime3xxx;
				
				break;
			}
			
		}
	}

	void Update() {
		
	    // Erases every saved preference, including times and ratings, and reloads scene 0 so Start
	    // rebuilds the menu from defaults.
	    if (Input.GetKeyDown ("r")) {
	      PlayerPrefs.DeleteAll ();
	      Debug.Log ("All player prefs cleared!");
	      Application.LoadLevel (0);
	    }
		
	    // TEST CODE
	    if (Input.GetKeyDown ("1")) {
	      PlayerPrefs.SetInt ("unlocked", 1);
	      // Saving before LoadLevel stores the value, and the reload runs Start with it; for
	      // example, key 3 replays the flight from planet 2 to planet 3.
	      PlayerPrefs.Save ();
	      Application.LoadLevel (0);
	    }
	    
	    if (Input.GetKeyDown ("2")) {
	      PlayerPrefs.SetInt ("unlocked", 2);
	      PlayerPrefs.Save ();
	      Application.LoadLevel (0);
	    }
	    
	    if (Input.GetKeyDown ("3")) {
	      PlayerPrefs.SetInt ("unlocked", 3);
	      PlayerPrefs.Save ();
	      Application.LoadLevel (0);
	    }
	    
	    if (Input.GetKeyDown ("4")) {
	      PlayerPrefs.SetInt ("unlocked", 4);
	      PlayerPrefs.Save ();
	      Application.LoadLevel (0);
	    }
			
	}

	/// <summary>
	/// Turns the rocket toward the target once, then each frame places it at the fraction of
	/// overTime elapsed, e.g. with 4 s, 1 s in gives a quarter of the way.
	/// </summary>
	IEnumerator MoveObject(Vector3 source, Vector3 target, float overTime) {
            rocket.LookAt(target);
    		float startTime = Time.time;
        	while(Time.time < startTime + overTime) {
            	rocket.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
            	yield return null;
        	}
        	// The last frame's fraction is below 1, so the rocket snaps to the target here. An
        	// overTime of 0 skips the loop and snaps at once.
        	rocket.position = target;
			
			rocketEnabled = false;
			rocketRocket.renderer.enabled = false;

			Invoke ("GoToThisPlanet", 1.0f);
    }

	void GoToThisPlanet() {
		// Scene index is the unlocked count plus 2, e.g. 1 loads scene 3 and 4 loads scene 6. The
		// preference is read when this runs, one second after arrival.
		Application.LoadLevel(PlayerPrefs.GetInt("unlocked", 0) + 1 + 1);
	}
}
