/*
 * Base for enemies: Awake caches the Player object, transform and rigidbody, Initialize sets the
 * heading, and subclasses supply Move. A collision with a player bullet or the Panda awards the
 * score, plays the explosion, spawns smoke and a coin, and passes the enemy to
 * EnemyManager.KillObject.
 */
using UnityEngine;

public abstract class Enemy : MonoBehaviour {

	protected Transform _transform;
	protected Rigidbody2D _rigidbody;

	[SerializeField]
	protected float _speed;

	//進む角度
	protected float _angle;


	[SerializeField]
	protected float _rotateAngle;

	protected GameObject _target;

	protected EnemyManager _enemyManager;

	[SerializeField]
	protected GameObject _smoke;

	[SerializeField]
	protected int _score;

	public float width; 
	public float height;

	[SerializeField]
	private GameObject _coin;

	public float Speed {
		get {
			return _speed;
		}
	}

	public virtual void Awake () {
		_target = GameObject.FindWithTag ("Player");
		_transform = GetComponent<Transform> ();
		_rigidbody = GetComponent<Rigidbody2D> ();
	}

	public virtual void Initialize(float angle) {
		_angle = angle;
	}

	protected abstract void Move ();

	protected virtual void OnCollisionEnter2D(Collision2D other) {
		Hit (other);
	}

	protected virtual void Hit(Collision2D other) {
		if (other.gameObject.tag == "PlayerBullet" || other.gameObject.tag == "Panda") {
			Score.Instance.AddScore (_score);
			AudioManager.Instance.PlaySound (AudioManager.AudioName.Explosion);
			Instantiate (_smoke, _transform.position, Quaternion.identity);
			GameObject coin = CoinManager.Instance.Coin.GetObject(_coin, _transform.position);
			// The coin is reset after it is placed, so its upward launch starts from the enemy's
			// position.
			coin.GetComponent<Coin> ().Initialize ();
			EnemyManager.Instance.KillObject (gameObject);

		}
	}
}
