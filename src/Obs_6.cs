/*
 * Opens a blue laser gate. B_Player entering a BLaser-tagged trigger plays the open sound. After
 * that, each frame holds BKopen set and the laser object disabled.
 */
using UnityEngine;

public class Obs_6 : MonoBehaviour
{
	private Animator myAnim;

	private bool laserBool;

	private AudioSource AudioSource;
	public AudioClip openClip;

	public GameObject _laser;

	// Use this for initialization
	void Start ()
	{
		AudioSource = GetComponent<AudioSource> ();
		myAnim = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (laserBool) {

			myAnim.SetBool ("BKopen", true);
			_laser.SetActive (false);
		}
	}

	void OnTriggerEnter2D (Collider2D coll)
	{				
		// laserBool never resets, so only the first valid entry plays the sound.
		if (!laserBool) {
			if (coll.tag == "B_Player" && gameObject.tag == "BLaser") {
				AudioSource.PlayOneShot (openClip, Base.instance.gEffect);
				laserBool = true;
			}
		}
	}
}
