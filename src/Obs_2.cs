/*
 * Slides the object between two local positions at one unit per second and switches a laser object
 * on for two seconds at intervals.
 */
using UnityEngine;
using System.Collections;

public class Obs_2 : MonoBehaviour
{
	public Vector3 pos_1;
	public Vector3 pos_2;

	public GameObject laserObject;



	private Vector3 currentPos;

	private float laserRate;

	public float laserRateTime;



	// Use this for initialization
	void Start ()
	{
		currentPos = pos_2;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Time.time > laserRate) {
			StartCoroutine (LaserPoint ());
		}

		// MoveTowards lands exactly on its target, so the equality checks below reverse direction
		// at each end. Movement starts toward pos_2.
		transform.localPosition = Vector3.MoveTowards (transform.localPosition, currentPos, Time.deltaTime);
		if (transform.localPosition == pos_2) {
			currentPos = pos_1;
		}
		if (transform.localPosition == pos_1) {
			currentPos = pos_2;
		}




	}

	IEnumerator LaserPoint ()
	{
		laserObject.SetActive (true);
		yield return new WaitForSeconds (2);
		laserObject.SetActive (false);

		laserRate = Time.time + laserRateTime;
	}
}
