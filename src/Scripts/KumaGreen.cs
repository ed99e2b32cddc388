/*
 * Enemy that moves along its heading and bounces off walls. Each bounce adds speed, up to
 * _maxSpeed, and shifts the new angle by a random amount so the enemy does not repeat a path.
 */
using UnityEngine;
using System.Collections.Generic;

public class KumaGreen : Enemy {

	private float _lastHitTime;

	[SerializeField]
	private float _passTime = 0.1f;

	[SerializeField]
	private float _accel;

	[SerializeField]
	private float _maxSpeed;

	public static int _count;

	private static Dictionary<string, int> _counts;

	public override void Awake () {
		base.Awake ();
	}

	public float Speed {
		get {
			return _speed;
		}
		private set {
			// Caps speed: with _maxSpeed 5, setting 6 stores 5.
			_speed = value > _maxSpeed ? _maxSpeed : value;
		}
	}

	// Use this for initialization
	void Start () {
		_count++;
	}

	void FixedUpdate() {
		Move ();
	}

	protected override void Move() {
		Vector3 vec = new Vector3 (1, 0, 0);
		Quaternion q = Quaternion.Euler (0, 0, _angle);
		vec = q * vec;
		float move = Speed * Time.deltaTime;
		_rigidbody.velocity = new Vector2 (vec.x * move, vec.y * move);
	}

	private void OnCollisionStay2D(Collision2D other) {
		BoundWall(other);
	}

	private void BoundWall(Collision2D other) {
		if (other.gameObject.tag == "Wall") {
			// Contact is reported on every step while touching, so _passTime keeps reflections
			// apart.
			if (Time.time > _lastHitTime + _passTime) {
				float vx = Mathf.Cos (_angle * Mathf.Deg2Rad);
				float vy = Mathf.Sin (_angle * Mathf.Deg2Rad);

				//当たったのが上下か左右か　当たった壁から遠ざかる方向に移動方向を設定する
				switch (other.gameObject.name) {
				case "UpWall":
					vx *= -1;
					break;
				case "DownWall":
					vx *= -1;
					break;
				case "LeftWall":
					vy *= -1;
					break;
				case "RightWall":
					vy *= -1;
					break;
				}
				// Flipping one component and adding 180 mirrors the heading: 30 against UpWall
				// gives (-0.87, 0.5), atan2 gives 150, and adding 180 gives 330. Any other wall
				// name flips nothing, so the heading simply reverses.
				_angle = Mathf.Atan2 (vy, vx) * Mathf.Rad2Deg + 180;	

				//ループ防止に角度をランダムにずらす
				_angle += Random.Range (-_rotateAngle, _rotateAngle);

				// Wraps negative angles back into the 0..360 range.
				_angle = (_angle + 360) % 360;

				Speed += _accel;

				_lastHitTime = Time.time;

			}
		}
	}
}
