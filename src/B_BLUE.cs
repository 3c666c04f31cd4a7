/*
 * Turns this object into a spawned one when its trigger touches certain tagged colliders, then
 * destroys itself. On a Spawn hit it finds the player, R_Player first, and shifts the spawn half a
 * unit toward the player's facing. A Ground hit spawns in place, and an MBlok hit only destroys
 * it.
 */
using UnityEngine;

public class B_BLUE : MonoBehaviour {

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

			// Facing is read from localScale.x. Only exactly 1 or -1 sets an offset; any other
			// value spawns in place.
			if (_player.transform.localScale.x == 1f) {

				fd = new Vector3 (0.5f, 0f, 0f);
			}

			if (_player.transform.localScale.x == -1f) {

				fd = new Vector3 (-0.5f, 0f, 0f);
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
