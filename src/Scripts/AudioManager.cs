/*
 * Scene-persistent audio singleton: the first instance keeps its object and AudioSource alive
 * across scene loads, and later copies destroy themselves. Other scripts call PlaySound through
 * Instance to fire one-shot clips.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public static AudioManager Instance { get; private set; }

	public float Volume { 
		get {
			return _audioSource.volume;
		}
		set {
			// Clamp01 keeps the source volume within 0..1, so setting 1.5 stores 1.
			_audioSource.volume = Mathf.Clamp01 (value);
		} 
	}

	[SerializeField]
	private AudioClip[] _audioClips;

	private AudioSource _audioSource;

	private const string _volumeName = "JKBANGBANG_AUDIO";

	void Awake () {
		if (Instance == null) {
			Instance = this;

			_audioSource = GetComponent<AudioSource> ();
			DontDestroyOnLoad (gameObject);
		}
		else {
			Destroy (gameObject);
			return;
		}
	}

	// Use this for initialization
	void Start () {
	}

	public void PlaySound(AudioName name) {
		// The enum value is used as the array index, so _audioClips must list clips in the order
		// Appear, Shoot, Explosion, Coin.
		_audioSource.PlayOneShot (_audioClips [(int)name]);
	}

	public enum AudioName {
		Appear,
		Shoot,
		Explosion,
		Coin,
	}
}
