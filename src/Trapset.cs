using UnityEngine;

public class Trapset : MonoBehaviour {

	public bool trapted;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any Player contact sets trapted, and nothing in this script clears it again.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {

	switch (other.transform.tag)
	{
		case "Player":
		
			trapted = true;
		
		break;

		default:

		break;
	}
	}
}
