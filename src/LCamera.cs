/*
 * Plays gameClip on this object's AudioSource and sets its volume from Base.instance.gSound every
 * frame.
 */
using UnityEngine;

public class LCamera : MonoBehaviour {

	// AudioSource
	private AudioSource AudioSource;
	public AudioClip gameClip;

	void Start() {
		AudioSource = GetComponent<AudioSource> ();
		AudioSource.clip = gameClip;
		AudioSource.Play ();
	}

	void Update() {
		AudioSource.volume = Base.instance.gSound;
	}
}
