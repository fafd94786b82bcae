using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public float minVelocity = 0.5f;
	public float maxVelocity = 4f;
	public float currentboost;

	void FixedUpdate () {
		PlayerMove();
	}

	/// <summary>
	/// Moves the player along its facing at its current speed, held between minVelocity and
	/// maxVelocity. Reversed limits (-0.5 to -5) give a steady backward speed of 5.
	/// </summary>
	public void PlayerMove () {
		rigidbody2D.velocity = transform.right * Mathf.Clamp(rigidbody2D.velocity.magnitude, minVelocity, maxVelocity);
	}
}
