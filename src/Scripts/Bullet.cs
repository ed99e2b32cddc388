/*
 * Projectile whose tag marks it as player or enemy fire. Initialize sets its motion, FixedUpdate
 * adds the speed and turn rates to speed and heading on each physics step, and a collision passes
 * the object to KillObject on the BulletManager found by tag.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	private Rigidbody2D _rigidbody;

	[SerializeField]
	private float _speed;
	private float _acceleration;
	private float _angle;
	private float _anglurAcceleration;

	public static int _count;

	private BulletManager _bulletManager;

	public float Speed {
		get {
			return _speed;
		}
	}

	void Awake () {
			
	}

	// Use this for initialization
	void Start () {
		_count++;
		_rigidbody = GetComponent<Rigidbody2D>();
		_bulletManager = GameObject.FindWithTag ("BulletManager").GetComponent<BulletManager>();
		Debug.Log (_bulletManager);
	}

	protected void FixedUpdate () {
		// The direction comes from the heading before this step's turn; _angle is in radians,
		// unlike the degree headings the enemies use.
		float vx = Mathf.Cos (_angle);
		float vy = Mathf.Sin (_angle);
		_speed += _acceleration * Time.deltaTime;
		_angle += _anglurAcceleration * Time.deltaTime;
		// Velocity is speed times deltaTime, e.g. speed 300 at deltaTime 0.02 gives a velocity
		// magnitude of 6.
		vx *= _speed * Time.deltaTime;
		vy *= _speed * Time.deltaTime;
		_rigidbody.velocity = new Vector2 (vx, vy);
	}

	protected virtual void OnCollisionEnter2D(Collision2D coll) {
		_bulletManager.KillObject(gameObject);
	}

	public void Initialize(bool isPlayer, float speed, float acceleration, float angle, float anglurAcceleration) {
		if (isPlayer) {
			// Enemy.Hit checks for the PlayerBullet tag when deciding whether an enemy was shot.
			gameObject.tag = "PlayerBullet";
		}
		else {
			gameObject.tag = "EnemyBullet";
		}
		_speed = speed;
		_acceleration = acceleration;
		_angle = angle;
		_anglurAcceleration = anglurAcceleration;
	}
}
