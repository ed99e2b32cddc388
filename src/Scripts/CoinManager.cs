/*
 * Scene singleton that adds, in Awake, the ObjectManager through which coins are handed out and
 * passed back.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
	public static CoinManager Instance { get; private set; }

	void Awake () {
		if (Instance == null) {
			Instance = this;
		}
		else {
			Destroy (gameObject);
			return;
		}
		Coin = gameObject.AddComponent<ObjectManager>();
	}
	public ObjectManager Coin { get; private set; }
}
