/*
 * Holds no state; its Start and Update are empty.
 */
using UnityEngine;

public class TheEndOfLevel : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
