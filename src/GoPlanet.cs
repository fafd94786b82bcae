using UnityEngine;

public class GoPlanet : MonoBehaviour {

	public int level;

	/// <summary>
	/// A click loads this planet's level, only while this component is enabled.
	/// </summary>
	void OnMouseDown () {
		if (enabled) {
			Application.LoadLevel(level);
		}
	}
}
