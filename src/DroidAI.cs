/*
 * Holds the aggro and recharging flags that Show and the zap test read.
 */
using UnityEngine;

public class DroidAI : MonoBehaviour {

	public bool aggro;
	public bool recharging;
}
