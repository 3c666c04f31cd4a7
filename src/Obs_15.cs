/*
 * Sets the controller's finish flag when either player enters this trigger.
 */
using UnityEngine;

public class Obs_15 : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "R_Player" || other.gameObject.tag == "B_Player") {
			Controller.instance.isFinish = true;
		}
	}
}
