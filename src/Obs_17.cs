/*
 * Flips the OBS_67 animator bool on a repeating four-second cycle. With isOne true, the bool goes
 * on for two seconds and then off; with isOne false, it goes off and then on.
 */
using UnityEngine;
using System.Collections;

public class Obs_17 : MonoBehaviour
{
	private Animator myAnim;
	private float obsTime;
	public bool isOne;
	private float obsTimeRate = 4f;

	// Use this for initialization
	void Start ()
	{
		myAnim = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (isOne && Time.time > obsTime) {

			StartCoroutine (ObsIN ());

			// For example, a cycle started at Time.time 5 schedules the next one at 9.
			obsTime = Time.time + obsTimeRate;

		}
		if (!isOne && Time.time > obsTime) {
			StartCoroutine (Obs_OUT ());

			obsTime = Time.time + obsTimeRate;
		}


	}


	IEnumerator ObsIN ()

	{

		myAnim.SetBool ("OBS_67", true);
		yield return new WaitForSeconds (2f);
		myAnim.SetBool ("OBS_67", false);

	}

	IEnumerator Obs_OUT ()
	{
		myAnim.SetBool ("OBS_67", false);
		yield return new WaitForSeconds (2f);
		myAnim.SetBool ("OBS_67", true);
	}
}
