using UnityEngine;

public class Obs_14 : MonoBehaviour
{
	private BoxCollider2D myBC;

	// Use this for initialization
	void Start ()
	{
		myBC = GetComponent<BoxCollider2D> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if(Controller.instance.isGKeyCount == 3) {
			// With three keys the solid collider becomes a trigger, so players can pass through.
			myBC.isTrigger = true;

		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "R_Player" || other.tag == "B_Player") {
			if (Controller.instance.isGKeyCount != 3) {
				Controller.instance.NotifyKeyBool = true;
			}
		}
	}
}
