/*
 * Sets three reward icons for one level from saved progress. Each child starts with its _no
 * texture and switches to _yes when the key built from level passes its test; for example, level 2
 * checks "time2" below timeReq, "fuel2" above orbReq and "QuestItem2" equal to 1.
 */
using UnityEngine;

public class guiRewards : MonoBehaviour {
	
	public Texture goldClock_no;
	public Texture goldClock_yes;
	public Texture goldOrb_no;
	public Texture goldOrb_yes;
	public Texture collectible_no;
	public Texture collectible_yes;
	public int level;
	public int timeReq;
	public int orbReq;
	
	void Start () {
		
		transform.FindChild("rewardTime").GetComponent<GUITexture>().texture = goldClock_no;
		transform.FindChild("rewardOrbs").GetComponent<GUITexture>().texture = goldOrb_no;
		transform.FindChild("rewardCollectible").GetComponent<GUITexture>().texture = collectible_no;
		
		// A missing time key reads as int.MaxValue, so an unplayed level never passes timeReq. Fuel
		// must be strictly greater than orbReq.
		if( PlayerPrefs.GetInt("time" + level, int.MaxValue) < timeReq ) transform.FindChild("rewardTime").GetComponent<GUITexture>().texture = goldClock_yes;
		// A missing fuel key reads 0, which passes only when orbReq is negative.
		if( PlayerPrefs.GetInt("fuel" + level) > orbReq) transform.FindChild("rewardOrbs").GetComponent<GUITexture>().texture = goldOrb_yes;
		if( PlayerPrefs.GetInt("QuestItem" + level) == 1 ) transform.FindChild("rewardCollectible").GetComponent<GUITexture>().texture = collectible_yes;
		
		
	}
	
}
