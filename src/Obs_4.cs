/*
 * Spawns bullet prefabs at two spawn points on a shared timer. Each side is switched on by its own
 * flag.
 */
using UnityEngine;

public class Obs_4 : MonoBehaviour
{
	public Transform Bullet_1;
	public Transform Bullet_2;

	public GameObject Bullet_L;
	public GameObject Bullet_R;

	public bool L_Bullet_On;
	public bool R_Bullet_On;
	public float mAttackRateTime;
	private float mAttackRate;




	private GameObject InsBullet_1;
	private GameObject InsBullet_2;



	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.time > mAttackRate) {
			if (L_Bullet_On) {
				InsBullet_1 = Instantiate (Bullet_L, Bullet_1.position, Quaternion.identity) as GameObject;
			}
			if (R_Bullet_On) {
				InsBullet_2 = Instantiate (Bullet_R, Bullet_2.position, Quaternion.identity) as GameObject;
			}

			// The next spawn is due mAttackRateTime after this one. For example, with a value of
			// 1.5, a spawn at 10 allows the next after 11.5.
			mAttackRate = Time.time + mAttackRateTime;
		}

	}
}
