/*
 * Handles triggers like the blue variant: it spawns _InstObject and destroys itself on a Spawn or
 * Ground hit, and only destroys itself on an MBlok hit. Its Spawn offset is one unit and needs the
 * touched collider to face the same way as the player.
 */
using UnityEngine;

public class B_RED : MonoBehaviour {

	public GameObject _InstObject;
	private GameObject _player;
	
	void OnTriggerEnter2D(Collider2D other) {

		if (other.tag == "Spawn") {
			
			Vector3 fd = new Vector3(0f, 0f, 0f);

			if (GameObject.FindGameObjectWithTag ("R_Player")) {
				_player = GameObject.FindGameObjectWithTag ("R_Player");
			} else if (GameObject.FindGameObjectWithTag ("B_Player")) {
				_player = GameObject.FindGameObjectWithTag ("B_Player");
			}

			// The offset applies only when the player's scale and the Spawn collider's scale have
			// the same sign. For example, a player at -1 and a collider at 1 leave fd at zero.
			if (_player.transform.localScale.x == -1f) {

				if (other.transform.localScale.x == -1f) {

					fd = new Vector3 (-1f, 0f, 0f);
				}
			}
			
			if (_player.transform.localScale.x == 1f) {
				
				if (other.transform.localScale.x == 1f) {

					fd = new Vector3 (1f, 0f, 0f);
				}
			}
			
			// spawn and kill
			GameObject clone;
			clone = Instantiate (_InstObject, transform.position + fd, Quaternion.identity) as GameObject;
			Destroy (gameObject);
		}

		if (other.tag == "Ground") {
			
			// spawn and kill
			GameObject clone;
			clone = Instantiate (_InstObject, transform.position, Quaternion.identity) as GameObject;
			Destroy (gameObject);
		}

		if (other.tag == "MBlok") {
			
			// kill
			Destroy (gameObject);
		}
	}
}
