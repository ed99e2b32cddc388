/*
 * Coin spawned by a defeated enemy, launched upward and pulled toward the player. Until its first
 * bounce it levels up over time by switching which child renderer is active. Each wall bounce
 * resets the level, greys the sprite and lowers its value, and too many bounces pass it to
 * CoinManager's KillObject. Touching the ItemCatcher trigger adds a score based on bounces or
 * level, plays the coin sound and passes the coin to KillObject.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	private Transform _transform;
	private Rigidbody2D _rigidbody;
	private Animator _animator;


	[SerializeField]
	private float _boundSpeed;
	[SerializeField]
	private int _boundCount;

	//バウンドした回数
	private int _currentBoundCount;


	[SerializeField]
	private int _score;

	//バウンドするたびにスコアが下がる割合
	[SerializeField]
	private int _decreaseScoreRate;

	[SerializeField]
	private float _speed;
	private Vector2 _coinToPlayer;

	//吸い寄せられているか
	private bool _isCatching;

	//とってくる対象
	private Transform _target;

	//吸い寄せられる力
	[SerializeField]
	private float _vacuumPower;

	private SpriteRenderer _spriteRenderer;

	private float _birthTime;

	[SerializeField]
	private float _timeForLevelUp;

	[SerializeField]
	private int _maxLevel;

	[SerializeField]
	private int _maxScale;

	private int _currentLevel;

	private Transform _coinTransform;

	[SerializeField]
	private GameObject[] _coinRenderers;

	void Awake() {
		_transform = GetComponent<Transform> ();
		_rigidbody = GetComponent<Rigidbody2D> ();
		_animator = _coinRenderers [0].GetComponent<Animator> ();
		_spriteRenderer = _coinRenderers [0].GetComponent<SpriteRenderer> ();
	}

	// Use this for initialization
	void Start () {
		_isCatching = false;
		_currentBoundCount = 0;
		GameObject player = GameObject.FindWithTag ("Player");

		if (player != null) {
			_target = player.GetComponent<Transform>();
		}
		_currentLevel = 0;
		_birthTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Levels up only before the first bounce, up to _maxLevel: with _timeForLevelUp 2, level 0
		// becomes 1 after 2 s and level 1 becomes 2 after 4 s.
		if (_currentBoundCount == 0 && _birthTime + _timeForLevelUp * (_currentLevel + 1) < Time.time && _currentLevel < _maxLevel) {
			_coinRenderers [_currentLevel].SetActive (false);
			_currentLevel++;
			_coinRenderers [_currentLevel].SetActive (true);
			_animator = _coinRenderers [_currentLevel].GetComponent<Animator> ();
			_spriteRenderer = _coinRenderers [_currentLevel].GetComponent<SpriteRenderer> ();
		}

		Animation ();
	}

	void Animation() {
		if (_rigidbody.velocity.y > 0) {
			_animator.SetBool ("IsUp", true);
		} else {
			_animator.SetBool ("IsUp", false);
		}
	}

	public void Initialize() {
		_currentBoundCount = 0;
		// Each coin handed out by Enemy.Hit is reset here and launched straight up at _boundSpeed.
		_rigidbody.velocity = (new Vector3(0, 1, 0) * _boundSpeed);
		_isCatching = false;
		_currentLevel = 0;
		_birthTime = Time.time;
		// Indexes up to _maxLevel, so _coinRenderers needs at least _maxLevel + 1 entries.
		for (int i = 1; i < _maxLevel + 1; i++) {
			_coinRenderers [i].SetActive (false);
		}
		_coinRenderers [0].SetActive (true);
		_spriteRenderer = _coinRenderers [0].GetComponent<SpriteRenderer> ();
		_animator = _coinRenderers [0].GetComponent<Animator> ();
		_spriteRenderer.color = Color.white;
	}

	void FixedUpdate () {
		//ゲームオーバーだったら座標は動かさない
		if (GameManager.Instance.IsGameOver) {
			return;
		}
		if (_isCatching) {
			// _coinToPlayer is normalized, so a caught coin moves at a fixed rate toward the
			// CoinCollision object.
			_rigidbody.velocity = _coinToPlayer * _speed * Time.deltaTime;
		} else {
			if (!ShookoShoot.IsShooting) {
				// The offset is not normalized, so a coin farther from the player drifts toward it
				// faster; while ShookoShoot.IsShooting is set, the velocity is left as it was.
				Vector2 coinToTarget = _target.position - _transform.position;
				_rigidbody.velocity = coinToTarget * _speed * Time.deltaTime * _vacuumPower;
			}
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if (collision.gameObject.tag == "Wall") {
			_currentBoundCount++;
			// With _boundCount 3, the coin is passed to KillObject on its fourth wall hit.
			if (_currentBoundCount > _boundCount) {
				CoinManager.Instance.Coin.KillObject (gameObject);
			}
			// A bounce drops the coin back to level 0 and its first renderer. The gray tint uses
			// bounces over _boundCount as a float, so 1 of 4 bounces goes a quarter of the way.
			_coinRenderers [_currentLevel].SetActive (false);
			_currentLevel = 0;
			_coinRenderers [_currentLevel].SetActive (true);
			_animator = _coinRenderers [_currentLevel].GetComponent<Animator> ();
			_spriteRenderer = _coinRenderers [_currentLevel].GetComponent<SpriteRenderer> ();


			float rand = Random.Range (-1.0f, 1.0f);
			// The random x component in -1..1 tilts each bounce to a different side.
			_rigidbody.velocity = (new Vector3( rand, 1, 0) * _boundSpeed);

			//色を濃くする
			_spriteRenderer.color = Color.Lerp (Color.white, Color.gray, (float)_currentBoundCount / _boundCount);
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.tag == "CoinCollision") {
			_isCatching = true;
			// This runs on every physics step while the coin overlaps the trigger, so the
			// direction is refreshed each time.
			_coinToPlayer = other.gameObject.transform.position - _transform.position;
			_coinToPlayer.Normalize ();
		}
		if (other.gameObject.tag == "ItemCatcher") {

			if (_currentBoundCount > 0) {
				// A bounced coin loses _decreaseScoreRate per bounce, e.g. 100 - 20 * 2 = 60.
				Score.Instance.AddScore (_score - _decreaseScoreRate * _currentBoundCount);
			} else {
				float score = _score;
				// An unbounced coin is multiplied by its level, e.g. 100 at level 3 gives 200;
				// level 0 or any level above 5 keeps the base value.
				switch (_currentLevel) {
				case 1:
					score *= 1.2f;
					break;
				case 2:
					score *= 1.5f;
					break;
				case 3:
					score *= 2f;
					break;
				case 4:
					score *= 3f;
					break;
				case 5:
					score *= 4f;
					break;
				}
				Score.Instance.AddScore ((int)score);
			}

			AudioManager.Instance.PlaySound (AudioManager.AudioName.Coin);
			CoinManager.Instance.Coin.KillObject(gameObject);
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		// Leaving any trigger, not only CoinCollision, stops the catch movement.
		_isCatching = false;
	}
}
