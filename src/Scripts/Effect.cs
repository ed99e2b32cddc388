/*
 * Destroys its own object once its particle system is no longer playing, checked every frame.
 */
using UnityEngine;

public class Effect : MonoBehaviour {
	ParticleSystem _particleSystem;
	
	void Start () {
		_particleSystem = GetComponent<ParticleSystem> ();
	}
	
	void Update () {
		if (!_particleSystem.isPlaying) {
			Destroy (gameObject);
		}
	}
}
