/*
 * Drives a ground enemy that looks for a player with one horizontal raycast. It chases the player
 * along its starting height, shoots timed bullets when close, and walks back home when the player
 * is lost. Each Update runs the sight check first, then applies the hit flags that
 * OnTriggerEnter2D set from bullets, then picks stun, shooting, chasing or returning, in that
 * order of priority. AttackRate and WaitSetActive share mAttackRate with Update to space the
 * shots. firstPosition, firstScale and firstPosPoint let the return walk turn around once and then
 * restore the starting facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SM04 : MonoBehaviour
{
    private float currentPos, moveSpeed;
    private bool isContact;
    /// <summary>
    /// Seconds between shots. Update and WaitSetActive each push mAttackRate forward by this
    /// amount.
    /// </summary>
    private float mAttackRateTime = 1.0f;
    private float mAttackRate;
    bool cDistanceBool;
    /// <summary>
    /// Measured between collider centers. Inside this range the enemy stops chasing and shoots
    /// instead.
    /// </summary>
    private float cDistance = 5;
    public float hDistance;
    private int firstPosPoint;
    private float firstScale;
    private Vector3 firstPosition;
    private Animator myAnim;
    private Rigidbody2D myRB;
    private GameObject _Player;
    //오른쪽 플레이어만 추격
    public bool followRight;
    //왼쪽 플레이어만 추격 
    public bool followLeft;
    //추격 제한 위치 
    public float limitFollowPos;
    public int sHealth;
    public LayerMask layerMask;

    public Transform _mAttack;
    public GameObject _InstBullet;
    public GameObject _InstDeahtGhost;

    public bool isPlayerAttack_B;
    public bool isPlayerAttack_R;
    private float isPlayerAttackTime;

    void Start()
    {
        myAnim = GetComponent<Animator>();
        myRB = GetComponent<Rigidbody2D>();
        moveSpeed = 2;
        // Home point for the return walk. Its y is also the fixed height while chasing.
        firstPosition = transform.position;
        firstPosPoint = 0;
        // Facing is read from the sign of localScale.x everywhere, so the starting value is kept
        // to restore it once the enemy is back home.
        firstScale = transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Sight is refreshed before the follow limits are checked, so a limit can cancel a contact
        // found in this same frame.
        HRacast();

        // followLeft drops contact once the enemy is left of limitFollowPos, and followRight once
        // it is right of it. When both are set, only followLeft is checked.
        if (followLeft)
        {
            if(limitFollowPos > transform.position.x)
            {
                isContact = false;
            }
        }else if (followRight)
        {
            if(transform.position.x > limitFollowPos)
            {
                isContact = false;
            }
        }

        // A red bullet costs one health point. The death ghost spawns only when the count lands
        // exactly on zero. It gets an upward impulse of 5 and is mirrored to match this enemy's
        // facing.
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

        // A blue bullet does no damage. It restarts a one-second stun, during which B_IBreak plays
        // and no chasing, shooting or returning runs.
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
            if (isContact == true)
            {
                // The player is within cDistance, so the enemy stands and shoots, starting at most
                // one attack per interval.
                if (cDistanceBool == true)
                {
                    moveSpeed = 2;
               
                    myAnim.speed = 1;
                    if (Time.time > mAttackRate)
                    {
                        StartCoroutine("AttackRate");
                        mAttackRate = Time.time + mAttackRateTime;
                    }
                }
                else
                {
                    // Chases at 3 units per second, then pins y to the home height and z to 0, so
                    // the enemy only slides sideways.
                    moveSpeed = 3;
                   
                    myAnim.speed = 2;
                    myAnim.SetBool("B_Follow", true);
                    //타겟 향해 이동 
                    transform.position = Vector3.MoveTowards(transform.position, _Player.transform.position, Time.deltaTime * 3);
                    transform.position = new Vector3(transform.position.x, firstPosition.y, 0);
                }
            }
            else
            {
                moveSpeed = 2;
       
                myAnim.speed = 1;
                if (firstPosition != transform.position)
                {
                    // On the first frame away from home the enemy mirrors itself once, and
                    // firstPosPoint blocks further flips. Because the raycast follows
                    // localScale.x, the sight line now points the way it walks. Only scales of
                    // exactly 1 or -1 are flipped.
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
                    myAnim.SetBool("B_Follow", true);
                    transform.position = Vector3.MoveTowards(transform.position, firstPosition, Time.deltaTime * moveSpeed);
                }
                else
                {
                    // Once home, the starting facing is restored and the flag is reset, so the
                    // next return flips again.
                    myAnim.SetBool("B_Follow", false);
                    transform.localScale = new Vector3(firstScale, 1, 1);
                    firstPosPoint = 0;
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
    /// Holds B_Attack for 0.3 seconds and starts WaitSetActive, which spawns the bullet as the flag
    /// clears.
    /// </summary>
    IEnumerator AttackRate()
    {
        myAnim.SetBool("B_Attack", true);

        StartCoroutine("WaitSetActive");

        yield return new WaitForSeconds(0.3f);
        myAnim.SetBool("B_Attack", false);

    }

    /// <summary>
    /// After 0.3 seconds, spawns a bullet at _mAttack and pushes it with force 250 along the
    /// facing. With a scale other than 1 or -1, the bullet gets no force. Resetting mAttackRate
    /// here delays the next shot: an attack started at t=10 sets it to 11, and the bullet at 10.3
    /// moves it to 11.3.
    /// </summary>
    IEnumerator WaitSetActive()
    {
        yield return new WaitForSeconds(0.3f);
        var _InstObjectInst = Instantiate(_InstBullet, _mAttack.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x == 1)
        {
            _InstObjectInst.GetComponent<Rigidbody2D>().AddForce((new Vector3(1, 0)) * 250);
        }
        else if (transform.localScale.x == -1)
        {
            _InstObjectInst.GetComponent<Rigidbody2D>().AddForce((new Vector3(-1, 0)) * 250);
        }

        mAttackRate = Time.time + mAttackRateTime;

    }

    // 가로 레이캐스트 
    void HRacast()
    {
        Debug.DrawRay(transform.position, Vector2.right * transform.localScale.x * hDistance, Color.red);

        // Casts along the facing up to hDistance, against layerMask only. Only the first hit
        // counts: its center distance sets cDistanceBool. It gives contact and becomes the chase
        // target only if tagged as either player. Any other first hit, or no hit, clears contact.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * transform.localScale.x, hDistance, layerMask);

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
                isContact = true;
                _Player = hit.collider.gameObject;
            }
            else
            {
                isContact = false;
            }
        }
        else
        {
            isContact = false;
            cDistanceBool = false;
        }


    }


    /// <summary>
    /// Only records the hits as flags, and Update applies them on its next run. Several bullets of
    /// one color before that run count once.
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
