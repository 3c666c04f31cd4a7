/*
 * Handles pickups that either player can touch. A GKey-tagged object sets the controller's key
 * flag. An energy pickup responds only to its own colour's player, and only while that player's
 * energy is below 100. Each accepted pickup shows the effect object, plays its clip and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Obs_13 : MonoBehaviour
{
	private AudioSource AudioSource;
	public AudioClip coinClip;

	public GameObject _InstExp;


	// Use this for initialization
	void Start ()
	{
		AudioSource = GetComponent<AudioSource> ();

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "R_Player" || other.tag == "B_Player") {
			if (gameObject.tag == "GKey") {
				Controller.instance.isGKeyBool = true;
				_InstExp.SetActive (true);
				StartCoroutine (DestroyObj ());
			}
		}

		if (other.tag == "R_Player" && gameObject.tag == "GREngery") {
			if (Controller.instance.currentEnergy_R < 100) {
				Controller.instance.isGREBool = true;
				_InstExp.SetActive (true);
				StartCoroutine (DestroyObj ());
			}
		}
		if (other.tag == "B_Player" && gameObject.tag == "GBEngery") {
			if (Controller.instance.currentEnergy_B < 100) {
				Controller.instance.isGBEBool = true;
				_InstExp.SetActive (true);
				StartCoroutine (DestroyObj ());
			}
		}
	}

	IEnumerator DestroyObj ()
	{
		// The 0.2 second wait lets the clip start before this object and its AudioSource are
		// destroyed.
		AudioSource.PlayOneShot (coinClip, Base.instance.gEffect);
		yield return new WaitForSeconds (0.2f);
		Destroy (gameObject);
	}
}
