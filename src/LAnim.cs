/*
 * Resets timeScale and plays L01 or L02 by the one-based level, currentLevel plus one; the two
 * buttons switch clips by hand.
 */
using UnityEngine;

public class LAnim : MonoBehaviour {

	public Animator Anim;

	// Sound
	private AudioSource AudioSource;
	public AudioClip menuClip;

	void Start() {
		AudioSource = GetComponent<AudioSource> ();
		Time.timeScale = 1;
		int nivelActual = Base.instance.currentLevel + 1;

		// currentLevel 11 gives 12 and L01; currentLevel 12 gives 13 and L02.
		if (nivelActual >= 0 && nivelActual <= 12) {
			Anim.Play ("L01");
		}
		if (nivelActual >= 13 && nivelActual <= 24){
			Anim.Play ("L02");
		}
	}

	public void Anim10() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		Anim.Play ("L01");
	}

	public void Anim1020() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		Anim.Play ("L02");
	}
}
