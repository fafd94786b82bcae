using UnityEngine;

public class Starset : MonoBehaviour {
	Animator anim;
	public int statean;
	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Needs an int parameter named statean in the Animator controller.
		anim.SetInteger("statean", statean);		
	}
}
