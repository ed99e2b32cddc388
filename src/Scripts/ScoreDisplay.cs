/*
 * Floating score popup: SetDigit starts its lifetime, picks a random tint, drift and size, and
 * writes the number into its Digits. Update passes it to ScoreDisplayManager's KillObject once
 * _lifeTime seconds have passed.
 */
using UnityEngine;

public class ScoreDisplay : MonoBehaviour {
	private Transform _transform;
	private Rigidbody2D _rigidbody;

	[SerializeField]
	private GameObject _prefab;

	[SerializeField]
	private float _lifeTime;

	[SerializeField]
	private float _speed;

	private float _birthTime;
	private Digits _digits;

	public float r, g, b;

	void Awake() {
		_transform = GetComponent<Transform> ();
		_rigidbody = GetComponent<Rigidbody2D> ();
		_digits = _prefab.GetComponent<Digits> ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (_birthTime + _lifeTime < Time.time) {
			ScoreDisplayManager.Instance.ScoreDisplay.KillObject (gameObject);
		}
	}

	public void SetDigit(int score) {

		_birthTime = Time.time;

		// Each channel is at least its public r, g or b value, so those values set the darkest
		// tint possible.
		Color c = new Color (UnityEngine.Random.Range (r, 1.0f), UnityEngine.Random.Range (g, 1.0f), UnityEngine.Random.Range (b, 1.0f));
		float horizon = UnityEngine.Random.Range (-1.0f, 1.0f);
		float delta = UnityEngine.Random.Range (-0.5f, 1.0f);

		float baseScale = 1.0f;

		// Bigger scores draw larger, e.g. 2500 scales by 1.5; 7500 and above keep 1.0.
		if (score < 1000) {
			baseScale = 1.0f;
		} else if (score < 2000) {
			baseScale = 1.2f;
		} else if (score < 3500) {
			baseScale = 1.5f;
		} else if (score < 5000) {
			baseScale = 1.8f;
		} else if (score < 7500) {
			baseScale = 2.0f;
		}


		_transform.localScale = Vector3.one * baseScale;
		_rigidbody.velocity = new Vector2(horizon * _speed, delta * _speed);

		_digits.SetDigits (score);
		_digits.SetColor (c);
	}
}
