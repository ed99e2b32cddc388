/*
 * Bullet variant that destroys its own object on any collision, instead of passing it to the
 * BulletManager.
 */
using UnityEngine;

public class Bazuka : Bullet {
	
	protected override void OnCollisionEnter2D(Collision2D coll) {
		Destroy (gameObject);
	}
}
