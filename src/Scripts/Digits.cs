/*
 * Number display built from Digit prefabs, which Awake instantiates as children and lays out right
 * to left with the ones place rightmost. SetDigits writes a value without leading zeros, and
 * SetColor tints every digit.
 */
using UnityEngine;

public class Digits : MonoBehaviour {
	[SerializeField]
	private int _numOfDigits;

	private Digit[] _digits;

	[SerializeField]
	private GameObject _prefab;

	private int _currentDigits;

	// Use this for initialization
	void Awake () {
		_digits = new Digit[_numOfDigits];

		GameObject obj = Instantiate(_prefab);
		obj.transform.parent = transform;

		_digits [0] = obj.GetComponent<Digit> ();
			
		float width = _digits [0].Width;

		float totalWidth = width * _numOfDigits;

		// Centres the row: with width 1 and 4 digits, the offsets are 1.5, 0.5, -0.5 and -1.5,
		// with index 0 on the right.
		float firstOffset = (totalWidth - width) * 0.5f;

		_digits [0].transform.position = new Vector3(_digits [0].transform.position.x + firstOffset, _digits [0].transform.position.y);
		for (int i = 1; i < _numOfDigits; i++) {
			obj = Instantiate (_prefab);
			obj.transform.parent = transform;
			_digits [i] = obj.GetComponent<Digit> ();
			float offset = firstOffset - i * width;
			_digits [i].transform.position = new Vector3(_digits[i].transform.position.x + offset, _digits [i].transform.position.y);
			_digits [i].SetDigit (-1);
		}

		_currentDigits = 0;

		SetDigits (0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetDigits(int digits) {
		if (digits < 0)
			return;
		if (digits >= Mathf.Pow(10, _numOfDigits)) {
			digits = 9999;
		}

		_currentDigits = digits;
		// All digits are cleared first so a shorter number leaves nothing stale. The next loop
		// stops once the quotient is 0, so 305 fills indexes 0, 1, 2 with 5, 0, 3, and 0 shows a
		// single 0.
		for (int i = 0; i < _numOfDigits; i++)
			_digits [i].SetDigit (-1);
		for (int i = 0; i < _numOfDigits; i++) {
			int currentDigit = digits % 10;
			_digits [i].SetDigit (currentDigit);
			digits = digits / 10;
			if (digits == 0)
				break;
		}
	}

	public void SetColor(Color color) {
		for (int i = 0; i < _numOfDigits; i++) {
			_digits [i].SetColor (color);
		}
	}

	public void Initialize(Color color) {
	}
}
