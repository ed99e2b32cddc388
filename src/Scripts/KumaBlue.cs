/*
 * Enemy that moves in a straight line along its heading in degrees and turns straight back when it
 * hits a wall.
 */
using UnityEngine;

public class KumaBlue : Enemy {

	// Use this for initialization
	void Start () {
		
	}

	void FixedUpdate() {
		Move ();
	}

	protected override void Move() {
		float moveX = Mathf.Cos (_angle * Mathf.Deg2Rad) * Speed;
		float moveY = Mathf.Sin (_angle * Mathf.Deg2Rad) * Speed;
		_rigidbody.velocity = new Vector2 (moveX * Time.deltaTime, moveY * Time.deltaTime);
	}

	protected override void OnCollisionEnter2D(Collision2D other) {
		base.OnCollisionEnter2D (other);
		if (other.gameObject.tag == "Wall") {
			// Reverses the heading, e.g. 30 becomes 210; the base call has already run the usual
			// hit handling.
			_angle = (_angle + 180) % 360;
		}
	}
}
