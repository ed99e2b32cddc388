/*
 * Item whose type cycles cake, donut, ramen and back on each left mouse press, with the new index
 * passed to the animator's Type parameter.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	public Type ItemType {
		get;
		private set;
	}

	[SerializeField]
	private GameObject[] _items;

	private Animator _animator;

	// Use this for initialization
	void Start () {
		_animator = GetComponent<Animator> ();
		ItemType = Type.cake;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			// Modulo 3 wraps ramen (2) back to cake (0).
			int nextType = ((int)ItemType + 1) % 3;
			ItemType = (Type)nextType;
			Debug.Log (nextType);
			_animator.SetInteger ("Type", nextType);
		}
	}
	public enum Type {
		cake,
		donut,
		ramen,
	}
}
