/*
 * Enemy that slides along x at _speed. Its collision override skips the base hit handling, so a
 * player bullet only plays the explosion and spawns smoke at the bullet, and the panda is neither
 * scored nor removed.
 */
using UnityEngine;

public class Panda : Enemy {
	public override void Awake () {
		base.Awake ();
	}

	protected override void Move() {
		_rigidbody.velocity = new Vector2 (_speed * Time.deltaTime, 0);
	}

	void FixedUpdate () {
		Move ();
	}

	protected override void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.tag == "PlayerBullet") {
			AudioManager.Instance.PlaySound (AudioManager.AudioName.Explosion);
			Instantiate (_smoke, other.transform.position, Quaternion.identity);
		}
	}
}
