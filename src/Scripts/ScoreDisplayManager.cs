/*
 * Scene singleton that adds, in Awake, the ObjectManager that ScoreDisplay popups are passed to
 * when their lifetime ends.
 */
using UnityEngine;

public class ScoreDisplayManager : MonoBehaviour {
	public static ScoreDisplayManager Instance { get; private set; }

	void Awake () {
		if (Instance == null) {
			Instance = this;
		}
		else {
			Destroy (gameObject);
			return;
		}
		ScoreDisplay = gameObject.AddComponent<ObjectManager>();
	}
	public ObjectManager ScoreDisplay { get; private set; }
}
