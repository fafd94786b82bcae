/*
 * Drives the boost bar and the boost itself from PlayerControl's currentboost. Update sizes the
 * bar and stars from that value and drains it during a boost. FixedUpdate times a held left mouse
 * button; once the hold lasts timeToBoost, it calls boostup after 0.15 s. boostup raises the
 * player's speed limits until Update's frame count calls boostdown.
 */
using UnityEngine;

public class Turbo : MonoBehaviour {
	
	public float amountpower;
	private Color col;
	public Transform target;
	public GameObject playertit;

	public bool activeturbo = false;
	
	public bool activeboost = false;
	private int boostframes = 0;
	
	public float maxDistanceFromPlanetCenter = 72f;
	public float timeToBoost = 0.6f;
	
	private float timer;
	
	public GameObject borderbar;
	
	public GameObject[] starboost = new GameObject[3];  //shown as power reaches 300, 600, 900
	
	private Color boostcol = Color.yellow;
	
	void Start () {
		col = guiTexture.color;
	}
	
	void Update () {
		
		amountpower = playertit.gameObject.GetComponent<PlayerControl>().currentboost; //amount of boost power
		
		// Width is power / 10 pixels, e.g. 900 power gives a 90-pixel bar.
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y, amountpower/10, guiTexture.pixelInset.height);
		
		if (amountpower >= 300) {
			
			starboost[0].SetActive(true); //show or hide stars at 300, 600, 900
			
		} else {
			
			starboost[0].SetActive(false);
			
		}
		
		if (amountpower >= 600) {
			
			starboost[1].SetActive(true); //show or hide stars at 300, 600, 900
			
		} else {
			
			starboost[1].SetActive(false);
			
		}
		
		if (amountpower >= 900) {
			
			starboost[2].SetActive(true); //show or hide stars at 300, 600, 900
			
		} else {
			
			starboost[2].SetActive(false);
			
		}
		
		// Boost running...
		
		if(activeboost == true)
		{
			
			// Drains one unit per frame for 300 frames, taking off 300 power, the least needed to
			// start a boost.
			playertit.gameObject.GetComponent<PlayerControl>().currentboost += -1f;  //to stop
			
			boostframes ++; //iterate
			
			if (boostframes == 300) //boost lasts 300 frames
				
		{
				
				boostframes = 0; //reset
				
				boostdown ();
				
				activeboost = false;
				
			}
			
		}
		
	}
	
	
	void FixedUpdate(){
		
		// Past maxDistanceFromPlanetCenter from the world origin, the method returns before timer
		// is touched, so a partly held charge is kept.
		if( Vector3.Distance( target.position, Vector3.zero ) > maxDistanceFromPlanetCenter) {
			return;
		}
		
		if (Input.GetMouseButton(0) == true && activeboost == false && amountpower >= 300)
		{
			
			timer += Time.deltaTime;
			
		}
		
		else
		{
			
			timer = 0;
			
		}
		
		if (timer >= timeToBoost)
		{
			
			timer = 0f;
			
			activeturbo = true;
			
			// With the default values, the 0.15 s wait ends before another 0.6 s of holding, so
			// only one boostup is queued.
			Invoke ("boostup", 0.15f);
			
		}
	}
	
	void OnGUI(){
		
	}
	
	public void boostup()
	{
		playertit.gameObject.GetComponent<PlayerControl>().minVelocity = 4; //more speed
		playertit.gameObject.GetComponent<PlayerControl>().maxVelocity = 20;
		
		activeturbo = false;
		activeboost = true;
		
		
		guiTexture.color = boostcol;
		
		playertit.GetComponent<PlayerControl>().PlayerMove();
		
		if (!audio.isPlaying) {
			audio.Play ();
		}
	}
	
	public void boostdown()
	{
		playertit.gameObject.GetComponent<PlayerControl>().minVelocity = 0.5f; //reset speed
		playertit.gameObject.GetComponent<PlayerControl>().maxVelocity = 4;
		
		guiTexture.color = col;
	}
}
