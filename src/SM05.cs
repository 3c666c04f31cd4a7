/*
 * Drives an enemy with two forward sight rays. HRacast_01 decides chasing and a close punch, and
 * HRacast_02 decides a lobbed bullet. Each physics step refreshes both rays, applies follow limits
 * and the bullet hits recorded by OnTriggerEnter2D, then runs stun, chase or punch, or the return
 * home, and finally the ranged-attack gate. DAttackRate and AttackRate are timed coroutines that
 * toggle animator flags and child objects. Each has its own gate field, and AttackRate adds a
 * second gate, gInstRate, on the bullet itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SM05 : MonoBehaviour
{
    /// <summary>
    /// Seconds between ranged-attack starts, between spawned bullets, and between punches, in that
    /// order.
    /// </summary>
    private float mAttackRateTime = 3.0f;
    private float gInstRateTime = 2.0f;
    private float dAttacktRateTime = 2.0f;
    private float mAttackRate;
    private float gInstRate;
    private float dAttacktRate;
    private float moveSpeed;
    private bool isContact;
    bool cDistanceBool;
    /// <summary>
    /// Punch range, measured between collider centers.
    /// </summary>
    private float cDistance = 2;

    /// <summary>
    /// Set by HRacast_01. isContact comes from HRacast_02 instead.
    /// </summary>
    bool isContactRay;

    public float hDistance_F;
    public float hDistance_I;
    private int firstPosPoint;
    private float firstScale;

    private Animator myAnim;
    private Vector3 firstPosition;

    private GameObject _Player;
    //오른쪽 플레이어만 추격
    public bool followRight;
    //왼쪽 플레이어만 추격 
    public bool followLeft;
    //추격 제한 위치 
    public float limitFollowPos;

    public int sHealth;
    public LayerMask layerMask;

    public GameObject _mAttack_1;
    public Transform _mAttack_2;
    public GameObject _punch_L;
    public GameObject _punch_R;

    public GameObject _InstBullet;
    public GameObject _InstDeahtGhost;


    public bool isPlayerAttack_B;
    public bool isPlayerAttack_R;
    private float isPlayerAttackTime;

    // Start is called before the first frame update
    void Start()
    {
        myAnim = GetComponent<Animator>();
        firstPosition = transform.position;
        firstPosPoint = 0;
        firstScale = transform.localScale.x;
        moveSpeed = 2.0f;
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the chase and return speeds
    /// stay in units per second.
    /// </summary>
    void FixedUpdate()
    {

        HRacast_01();
        HRacast_02();

        // The limits clear only isContactRay. isContact from the second ray is left as it is.
        if (followLeft)
        {
            if (limitFollowPos > transform.position.x)
            {
                isContactRay = false;
            }
        }
        else if (followRight)
        {
            if (transform.position.x > limitFollowPos)
            {
                isContactRay = false;
            }
        }

        // Same damage handling as a red hit: one point per bullet, and the ghost spawns and the
        // object is destroyed only at exactly zero.
        if (isPlayerAttack_R == true)
        {
            isPlayerAttack_R = false;
            sHealth = sHealth -= 1;
            if (sHealth == 0)
            {
                var _InstObjectInst = Instantiate(_InstDeahtGhost, transform.position, Quaternion.identity) as GameObject;
                if (transform.localScale.x == 1)
                {
                    _InstObjectInst.GetComponent<Rigidbody2D>().AddForce(new Vector3(0, 5, 0), ForceMode2D.Impulse);
                    _InstObjectInst.transform.localScale = new Vector3(_InstDeahtGhost.transform.localScale.x, _InstDeahtGhost.transform.localScale.y, 1);
                }

                if (transform.localScale.x == -1)
                {
                    _InstObjectInst.GetComponent<Rigidbody2D>().AddForce(new Vector3(0, 5, 0), ForceMode2D.Impulse);
                    _InstObjectInst.transform.localScale = new Vector3(-_InstDeahtGhost.transform.localScale.x, _InstDeahtGhost.transform.localScale.y, 1);
                }
                Destroy(gameObject);
            }
            StartCoroutine("IsPlayerAttackRed");
        }

        // A blue bullet restarts a one-second stun that skips all movement and attacks.
        if (isPlayerAttack_B == true)
        {
            isPlayerAttackTime = 1.0f;
            isPlayerAttack_B = false;
        }



        if (isPlayerAttackTime > 0.0f)
        {
            isPlayerAttackTime -= Time.deltaTime;
            myAnim.SetBool("B_IBreak", true);
        }
        else
        {
            myAnim.SetBool("B_IBreak", false);

            // The first ray sees a player, so isContact is cleared. The ranged attack therefore
            // never starts while the enemy chases or punches.
            if (isContactRay == true)
            {
                isContact = false;

                moveSpeed = 2;
                myAnim.speed = 1;

                // Within cDistance, punches at most once every 2 seconds through DAttackRate.
                if (cDistanceBool == true)
                {
                    if (Time.time > dAttacktRate)
                    {
                        StartCoroutine("DAttackRate");
                        dAttacktRate = Time.time + dAttacktRateTime;
                    }

                }
                else
                {
                    // Chases at 3 units per second, with y pinned to the home height.
                    moveSpeed = 3;

                    myAnim.speed = 2;
                    myAnim.SetBool("B_Follow", true);
                    transform.position = Vector3.MoveTowards(transform.position, _Player.transform.position, Time.deltaTime * 3);
                    transform.position = new Vector3(transform.position.x, firstPosition.y, 0);
                }
            }
            else
            {
                moveSpeed = 2;
                myAnim.speed = 1;
                // While the enemy is away from home isContact is also cleared. The ranged attack
                // can thus start only at the home spot, when the first ray has no player but the
                // second ray does. The facing flips once on the way back, as recorded by
                // firstPosPoint.
                if (firstPosition != transform.position)
                {
                    isContact = false;
                    myAnim.SetBool("B_Follow", true);
                    if (firstPosPoint == 0)
                    {
                        if (transform.localScale.x == 1)
                        {
                            transform.localScale = new Vector3(-1, 1, 1);
                        }
                        else if (transform.localScale.x == -1)
                        {
                            transform.localScale = new Vector3(1, 1, 1);
                        }
                        firstPosPoint = 1;

                    }
                }
                else
                {
                    // Once home, restores the starting facing and re-arms the one-time flip.
                    myAnim.SetBool("B_Follow", false);
                    transform.localScale = new Vector3(firstScale, 1, 1);
                    firstPosPoint = 0;
                }

                // Walks home at 2 units per second, which changes nothing when already home. It
                // also clears B_Attack_2 in case a punch pose was left on.
                transform.position = Vector3.MoveTowards(transform.position, firstPosition, Time.deltaTime * 2);
                myAnim.SetBool("B_Attack_2", false);
            }

            // Ranged-attack gate: at most one AttackRate start every 3 seconds.
            if (isContact == true)
            {
                if (Time.time > mAttackRate)
                {
                    StartCoroutine("AttackRate");
                    mAttackRate = Time.time + mAttackRateTime;

                }
            }
        }

    }

    /// <summary>
    /// Tints the sprite red for 0.3 seconds, then sets it to white.
    /// </summary>
    IEnumerator IsPlayerAttackRed()
    {
        GetComponent<SpriteRenderer>().color = new Color32(255, 0, 0, 255);
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    /// <summary>
    /// Shows the punch child for the current facing, together with _mAttack_1, for 0.2 seconds.
    /// punchScale keeps the starting facing, so the same child is hidden even if the enemy turned
    /// during the wait. With a scale other than 1 or -1, neither punch child is shown or hidden.
    /// </summary>
    IEnumerator DAttackRate()
    {
        myAnim.SetBool("B_Attack_2", true);
        float punchScale = transform.localScale.x;
        if (transform.localScale.x == 1)
        {
            _punch_R.SetActive(true);
        }
        else if (transform.localScale.x == -1)
        {
            _punch_L.SetActive(true);
        }

        _mAttack_1.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        myAnim.SetBool("B_Attack_2", false);
        if (punchScale == 1)
        {
            _punch_R.SetActive(false);

        }
        else if (punchScale == -1)
        {
            _punch_L.SetActive(false);
        }

        _mAttack_1.SetActive(false);

    }

    /// <summary>
    /// Holds B_Attack_1 for 0.2 seconds, then spawns a bullet at _mAttack_2 using the facing at
    /// that moment. The bullet is pushed up and forward with force (±1, 0.8) times 350. gInstRate
    /// is a second 2-second gate. For example, an attack at t=10 fires at 10.2 and sets gInstRate
    /// to 12.2. The next attack starts after t=13 and fires after 13.2, so with these intervals
    /// this gate does not block a shot.
    /// </summary>
    IEnumerator AttackRate()
    {
        myAnim.SetBool("B_Attack_1", true);
        yield return new WaitForSeconds(0.2f);

        if (Time.time > gInstRate)
        {
            var _InstObjectInst = Instantiate(_InstBullet, _mAttack_2.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x == 1)
            {
                _InstObjectInst.GetComponent<Rigidbody2D>().AddForce((new Vector3(1, 0.8f)) * 350);
            }
            else if (transform.localScale.x == -1)
            {
                _InstObjectInst.GetComponent<Rigidbody2D>().AddForce((new Vector3(-1, 0.8f)) * 350);
            }

            gInstRate = Time.time + gInstRateTime;
        }

        myAnim.SetBool("B_Attack_1", false);


    }



    void HRacast_01()
    {
        Debug.DrawRay(transform.position, Vector2.right * transform.localScale.x * hDistance_F, Color.red);

        // Casts along the facing up to hDistance_F against layerMask. The first hit's center
        // distance sets cDistanceBool, and a player tag on that hit sets isContactRay and the
        // chase target. Any other first hit, or no hit, clears contact.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * transform.localScale.x, hDistance_F, layerMask);

        if (hit)
        {
            float distance = Vector3.Distance(hit.collider.transform.position, transform.position);
            if (distance < cDistance)
            {
                cDistanceBool = true;
            }
            else
            {
                cDistanceBool = false;
            }

            if (hit.collider.tag == "R_Player" || hit.collider.tag == "B_Player")
            {
                isContactRay = true;
                _Player = hit.collider.gameObject;
            }
            else
            {
                isContactRay = false;
            }
        }
        else
        {
            isContactRay = false;
            cDistanceBool = false;
        }


    }

    void HRacast_02()
    {
        Debug.DrawRay(transform.position, Vector2.right * transform.localScale.x * hDistance_I, Color.green);

        // Sets only isContact, and only when the first hit carries a player tag. _Player and
        // cDistanceBool are left to the first ray.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * transform.localScale.x, hDistance_I, layerMask);

        if (hit)
        {
            if (hit.collider.tag == "R_Player" || hit.collider.tag == "B_Player")
            {
                isContact = true;
            }
            else
            {
                isContact = false;
            }

        }
        else
        {
            isContact = false;

        }


    }




    /// <summary>
    /// Records bullet hits as flags, which FixedUpdate applies on its next step.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "R_Bullet")
        {
            isPlayerAttack_R = true;
        }

        if (other.tag == "B_Bullet")
        {
            isPlayerAttack_B = true;
        }
    }
}
