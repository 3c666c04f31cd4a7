/*
 * Moves a bullet five units per second and spins it once per second. Touching a player or the
 * ground spawns an effect and destroys the bullet.
 */
using UnityEngine;
using System.Collections;

public class Obs_5 : MonoBehaviour
{
	public bool L_Bullet;
	public bool R_Bullet;
	public bool D_Bullet;
	public bool U_Bullet;

	public GameObject _InstObject;
	private bool isDestroying;

	// Update is called once per frame
	void Update ()
	{
		// The direction flags add together, so L with D moves diagonally and L with R cancels out.
		if (L_Bullet) {
			transform.position += Vector3.left * 5f * Time.deltaTime;
		}
		if (R_Bullet) {
			transform.position += Vector3.right * 5f * Time.deltaTime;
		}
		if (D_Bullet) {
			transform.position += Vector3.down * 5f * Time.deltaTime;
		}
		if (U_Bullet) {
			transform.position += Vector3.up * 5f * Time.deltaTime;
		}
		transform.Rotate (0f, 0f, 360f * Time.deltaTime);



	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if ((other.tag == "R_Player" || other.tag == "B_Player"  || other.tag == "Ground") && !isDestroying) {
			// This is set before the delay, so further contacts within the 0.1 seconds spawn no
			// extra effects.
			isDestroying = true;
			StartCoroutine (DestroyObject ());
		}
	}

	IEnumerator DestroyObject ()
	{
		yield return new WaitForSeconds (0.1f);

		GameObject _InstObjectInst = Instantiate (_InstObject, transform.position, Quaternion.identity) as GameObject;

		Destroy (gameObject);
	}
}
