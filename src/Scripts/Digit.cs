/*
 * Single sprite digit: SetDigit shows the sprite for 0–9 and blanks the renderer for any other
 * value, and Digits uses Width to lay several of these out.
 */
using UnityEngine;

public class Digit : MonoBehaviour {
	[SerializeField]
	private Sprite[] _digit;

	private SpriteRenderer _spriteRender;

	private int _currentDigit;

	[SerializeField]
	private float _width;
	[SerializeField]
	private float _hight;

	public float Width {
		get {
			return _width;
		}
	}

	public float Hight {
		get {
			return _hight;
		}
	}

	// Use this for initialization
	void Awake () {
		_spriteRender = GetComponent<SpriteRenderer> ();
		// -1 marks a blank digit, the same value SetDigit stores for out-of-range input.
		_currentDigit = -1;
		SetColor (Color.black);
	}

	public void SetDigit(int digit) {
		if (digit < 0 || digit > 9) {
			_currentDigit = -1;
			_spriteRender.sprite = null;
		} else {
			_currentDigit = digit;
			_spriteRender.sprite = _digit [_currentDigit];
		}
	}

	public void SetColor(Color color) {
		_spriteRender.color = color;
	}
}
