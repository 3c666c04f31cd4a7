/*
 * Spawns bullets from Bullet_1's position on a fixed interval: each time the interval passes, one
 * copy of every prefab whose direction flag is on is created, then the next allowed time is set
 * mAttackRateTime seconds ahead.
 */
using UnityEngine;

public class Obs_9 : MonoBehaviour
{
    public Transform Bullet_1;
    GameObject InsBullet;

    public GameObject Bullet_L, Bullet_R, Bullet_D, Bullet_U;

    public bool L_Bullet_On, R_Bullet_On, D_Bullet_On, U_Bullet_On;

    public float mAttackRateTime;
    float mAttackRate;

    // Update is called once per frame
    void Update()
    {
        if(Time.time > mAttackRate)
        {
            if(L_Bullet_On)
            {
                InsBullet = Instantiate(Bullet_L, Bullet_1.position, Quaternion.identity) as GameObject;
            }
            
            if(R_Bullet_On)
            {
                InsBullet = Instantiate(Bullet_R, Bullet_1.position, Quaternion.identity) as GameObject;
            }
            
            if(D_Bullet_On)
            {
                InsBullet = Instantiate(Bullet_D, Bullet_1.position, Quaternion.identity) as GameObject;
            }
            
            if(U_Bullet_On)
            {
                InsBullet = Instantiate(Bullet_U, Bullet_1.position, Quaternion.identity) as GameObject;
            }
            
            // For example, firing at Time.time 2.0 with mAttackRateTime 0.5 means the next volley
            // comes after 2.5.
            mAttackRate = Time.time + mAttackRateTime;
        }
    }
}
