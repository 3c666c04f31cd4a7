using UnityEngine;

public class Obs_16 : MonoBehaviour
{
	public GameObject finishLamp_R;
	public GameObject finishLamp_G;


	// Update is called once per frame
	void Update ()
	{
		// Swaps the red lamp for the green once three keys are held.
		if (Controller.instance.isGKeyCount == 3) {
			finishLamp_R.SetActive (false);
			finishLamp_G.SetActive (true);
		}

	}
}
