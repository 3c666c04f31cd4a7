/*
 * Drives a 2D enemy that patrols, chases, punches and shoots at objects tagged as players, and
 * reacts to tagged bullets. Each Update first casts two rays along the facing direction (the sign
 * of localScale.x) to set the contact flags, then applies bullet hits that OnTriggerEnter2D
 * flagged. A blue hit freezes all behaviour for one second, and red hits drain sHealth until a
 * ghost is spawned and the object destroyed. Otherwise the enemy punches, chases or patrols
 * between pos_1 and pos_2, and each attack is limited by a timestamp compared against Time.time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SM06 : MonoBehaviour
{
    /// <summary>
    /// Next allowed ranged attack; with 3.0 an attack started at 10 s blocks the next one until
    /// after 13 s.
    /// </summary>
    float mAttackRate;
    float mAttackRateTime = 3.0f;

    float gInstRate;
    float gInstRateTime = 2.0f;

    /// <summary>
    /// Set inside DAttackRate before its first yield, so the coroutine is not started again on the
    /// following frames while the punch plays.
    /// </summary>
    float dAttacktRate;
    float dAttacktRateTime = 2.0f;

    /// <summary>
    /// Center-to-center distance below which HRacast_01 sets cDistanceBool, making Update punch
    /// instead of chase.
    /// </summary>
    float cDistance = 2.0f;

    bool isContact; //시야안에 들어옴?
    bool cDistanceBool; //제일 가까운 곳에 들어옴?

    bool isContactRay; // 레이캐스트 충돌 여부

    int firstPosPoint;
    float firstScale;
    float currentPos;

    Animator myAnim;
    /// <summary>
    /// Its y is reused while chasing, so the enemy stays at its starting height.
    /// </summary>
    Vector3 firstPosition;

    GameObject _Player;

    public float hDistance_F;//히트 멀음
    public float hDistance_I;//히트 가까움

    public float pos_1;
    public float pos_2;

    public int sHealth;

    public LayerMask layerMask; //레이어

    public GameObject _mAttack_1;
    public Transform _mAttack_2;
    public GameObject _punch_L;
    public GameObject _punch_R;
    public GameObject _InstBullet;
    public GameObject _InstDeahtGhost;

    public bool isPlayerAttack_B;
    public bool isPlayerAttack_R;
    /// <summary>
    /// Seconds left of the freeze after a blue hit; a new hit resets it to 1 rather than adding to
    /// it.
    /// </summary>
    float isPlayerAttackTime;

    // Start is called before the first frame update

    void Start()
    {
        myAnim = GetComponent<Animator>();
        firstPosition = transform.position;

        firstPosPoint = 0;
        firstScale = transform.localScale.x;
        // The first patrol leg heads toward pos_2, and facing changes only once an end is reached.
        currentPos = pos_2;
    }

    // Update is called once per frame
    void Update()
    {
        HRacast_01();
        HRacast_02();

        if (isPlayerAttack_R)
        {
            // Several trigger entries before one Update count as a single hit, because this is
            // only a flag.
            isPlayerAttack_R = false;

            sHealth--;
            // Only the hit that brings sHealth to exactly 0 spawns the ghost; a value starting at
            // or below 0 just goes negative.
            if (sHealth == 0)
            {
                GameObject _InstObjectInst = Instantiate(_InstDeahtGhost, transform.position, Quaternion.identity) as GameObject;

                // The ghost gets an upward impulse of 5 and mirrors the prefab's x scale to match
                // the facing; if localScale.x is neither 1 nor -1, neither branch runs.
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

            StartCoroutine(IsPlayerAttackRed());
        }

        if (isPlayerAttack_B)
        {
            // While this is positive the else branch is skipped entirely, so no movement or attack
            // starts during the freeze.
            isPlayerAttackTime = 1f;
            isPlayerAttack_B = false;
        }
        if (isPlayerAttackTime > 0)
        {
            isPlayerAttackTime -= Time.deltaTime;
            myAnim.SetBool("B_IBreak", true);

        }
        else
        {
            myAnim.SetBool("B_IBreak", false);


            if (isContactRay)
            {
                // Clearing isContact here means the ranged attack below only starts on frames
                // where HRacast_01 found no player.
                isContact = false;



                if (cDistanceBool)
                {
                    // With 2.0 as the cooldown, a punch at 5 s allows the next one after 7 s.
                    if (Time.time > dAttacktRate)
                    {
                        StartCoroutine(DAttackRate());
                    }

                }
                else
                {
                    myAnim.speed = 2;
                    myAnim.SetBool("B_Follow", true);

                    transform.position = Vector3.MoveTowards(transform.position, _Player.transform.position, Time.deltaTime * 3f);
                    // MoveTowards may pull toward the player's height, so y is pinned to the start
                    // height and z to 0.
                    transform.position = new Vector3(transform.position.x, firstPosition.y, 0);

                }
            }
            else
            {
                myAnim.speed = 1;
                myAnim.SetBool("B_Follow", true);

                _mAttack_1.SetActive(false);

                // Patrol moves along x at 2 units per second; the checks below swap target and
                // facing, which turns the enemy around only when pos_1 lies right of pos_2.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(currentPos, transform.position.y, 0), Time.deltaTime * 2f);

                if (transform.position.x <= pos_2)
                {
                    currentPos = pos_1;
                    transform.localScale = new Vector3(1, 1, 1);
                }
                if (transform.position.x >= pos_1)
                {
                    currentPos = pos_2;
                    transform.localScale = new Vector3(-1, 1, 1);
                }
            }

            // mAttackRate is advanced here, not in the coroutine, so AttackRate starts at most
            // once per mAttackRateTime.
            if (isContact)
            {
                if (Time.time > mAttackRate)
                {
                    StartCoroutine(AttackRate());
                    mAttackRate = Time.time + mAttackRateTime;
                }
            }
        }
    }

    IEnumerator IsPlayerAttackRed()
    {
        GetComponent<SpriteRenderer>().color = new Color32(255, 0, 0, 255);
        // Restores plain white, not the colour the renderer had before the hit.
        yield return new WaitForSeconds(0.3f); //원상복구

        GetComponent<SpriteRenderer>().color = Color.white;
    }

    IEnumerator DAttackRate()
    {
        myAnim.SetBool("B_Attack_2", true);
        // Facing is saved so the same punch object is turned off after the wait, even if the enemy
        // turns meanwhile.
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

        dAttacktRate = Time.time + dAttacktRateTime;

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

    IEnumerator AttackRate()
    {
        myAnim.SetBool("B_Attack_1", true);

        yield return new WaitForSeconds(0.2f);

        // Checked after the 0.2 s wind-up; the animation bool is cleared whether or not a bullet
        // spawns.
        if (Time.time > gInstRate)
        {
            GameObject _InstObjectInst = Instantiate(_InstBullet, _mAttack_2.position, Quaternion.identity) as GameObject;

            if (transform.localScale.x == 1)
            {
                // (1, 0.8) times 350 gives a force of (350, 280), mirrored to (-350, 280) when
                // facing left.
                _InstObjectInst.GetComponent<Rigidbody2D>().AddForce((new Vector2(1, 0.8f)) * 350);
            }
            else if (transform.localScale.x == -1)
            {
                _InstObjectInst.GetComponent<Rigidbody2D>().AddForce((new Vector2(-1, 0.8f)) * 350);
            }

            gInstRate = Time.time + gInstRateTime;
        }

        myAnim.SetBool("B_Attack_1", false);
    }


    void HRacast_01()
    {
        Debug.DrawRay(transform.position, Vector2.right * transform.localScale.x * hDistance_F, Color.red);
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * transform.localScale.x, hDistance_F, layerMask);

        if (hit)
        {
            // Measured between transform positions rather than to the hit point, and for any
            // collider on layerMask, not only players.
            float signedDistance = Vector3.Distance(hit.collider.transform.position, transform.position);

            if (cDistance > signedDistance)
            {
                cDistanceBool = true;
            }
            else
            {
                cDistanceBool = false;
            }

            // Only the first collider along the ray is tested; _Player keeps the last player seen
            // and is the chase target.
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
    /// Only raises flags; damage and the freeze are applied in the next Update.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == ("R_Bullet"))
        {
            isPlayerAttack_R = true;
        }
        if (other.tag == ("B_Bullet"))
        {
            isPlayerAttack_B = true;
        }
    }

}
