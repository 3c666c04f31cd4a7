/*
 * Runs a patrolling enemy that turns into a chaser and shooter when a player is seen. Each frame
 * it casts a ray in the facing direction, handles hits flagged by trigger collisions, then either
 * stays stunned, attacks, follows or patrols. Red bullets cost one health point and flash the
 * sprite red. Blue bullets stun it for one second. Attacks run through two chained coroutines, and
 * each has its own cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SM03 : MonoBehaviour
{
    /// <summary>
    /// The x the patrol moves toward. It starts at pos_2 and switches to the other bound whenever
    /// one is reached.
    /// </summary>
    float currentPos;
    float moveSpeed;
    
    //플레이어 컨텍 여부
    bool isContact = false;

    // 근접 딜레이
    float mAttackRate;
    /// <summary>
    /// A second cooldown that gates the bullet spawn. It is checked 0.3 seconds after an attack
    /// starts.
    /// </summary>
    float mAttackRateFire;
    float mAttackRateTime = 1.0f;
    float mAttackRateFireTime = 1.0f;

    float cDistance = 5.0f;
    /// <summary>
    /// Set by HRacast when whatever the ray hit lies closer than cDistance, measured between
    /// transform centres and not at the hit point.
    /// </summary>
    bool cDistanceBool = false;
    public float hDistance;
    public float pos_1;
    public float pos_2;
    public int sHealth;

    public bool isPlayerAttack_B;
    public bool isPlayerAttack_R;

    /// <summary>
    /// The stun countdown in seconds. While it is above zero, the enemy neither moves nor attacks.
    /// </summary>
    float isPlayerAttackTime = 0.0f;
    int firstPosPoint;
    float firstScale;

    public LayerMask layerMask;

    /// <summary>
    /// Only the y is used, to keep the enemy at its spawn height while it chases.
    /// </summary>
    Vector3 firstPosition;

    public Transform _mAttack;

    public GameObject _InstBullet;

    public GameObject _InstDeahtGhost;

    Animator myAnim;

    Rigidbody2D myRB;
    GameObject _Player;

    // Start is called before the first frame update
    void Start()
    {
        currentPos = pos_2;
        myAnim = GetComponent<Animator>();
        myRB = GetComponent<Rigidbody2D>();
        moveSpeed = 2;
        firstPosition = transform.position;
        firstPosPoint = 0;
        firstScale = transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        // The ray runs first so that isContact and cDistanceBool are current for the choices
        // below.
        HRacast();
        if(isPlayerAttack_R == true)
        {
            isPlayerAttack_R = false;
            sHealth--;
            // Death happens only when the count lands exactly on zero. A health that starts at
            // zero or below keeps falling and never triggers it.
            if (sHealth == 0)
            {
                GameObject deathSoundR = Instantiate(_InstDeahtGhost, transform.position, Quaternion.identity);

                // The ghost gets an upward impulse and is mirrored to match the enemy's facing.
                // For any scale other than exactly 1 or -1, neither happens.
                if (transform.localScale.x == 1)
                {
                    deathSoundR.GetComponent<Rigidbody2D>().AddForce(new Vector3(0, 5, 0), ForceMode2D.Impulse);
                    deathSoundR.transform.localScale = new Vector3(_InstDeahtGhost.transform.localScale.x, _InstDeahtGhost.transform.localScale.y, 1);
                }

                if (transform.localScale.x == -1)
                {
                    deathSoundR.GetComponent<Rigidbody2D>().AddForce(new Vector3(0, 5, 0), ForceMode2D.Impulse);
                    deathSoundR.transform.localScale = new Vector3(-_InstDeahtGhost.transform.localScale.x, _InstDeahtGhost.transform.localScale.y, 1);
                }

                Destroy(this.gameObject);
            }
            StartCoroutine(IsPlayerAttackRed());
        }

        if(isPlayerAttack_B == true)
        {
            // A new blue hit restarts the stun at a full second rather than adding to what is
            // left.
            isPlayerAttackTime = 1.0f;
            isPlayerAttack_B = false;
        }

        if(isPlayerAttackTime > 0.0f)
        {
            isPlayerAttackTime -= Time.deltaTime;
            myAnim.SetBool("B_IBreak", true);
            
        }
        else
        {
            myAnim.SetBool("B_IBreak", false);
            if (isContact == true)
            {
                //공격 거리 이내에 적이 있으면 공격!
                if (cDistanceBool)
                {
                    moveSpeed = 2;
                    myAnim.speed = 1;
                    // For example, an attack at time 4.2 sets mAttackRate to 5.2, so attacks
                    // repeat about once a second while the player stays close.
                    if (Time.time > mAttackRate)
                    {
                        StartCoroutine(AttackRate());
                        mAttackRate = Time.time + mAttackRateTime;
                    }
                }
                else
                {
                    //만약 구간 내에 적이 있으면 따라간다
                    moveSpeed = 3;
                    myAnim.speed = 2;
                    myAnim.SetBool("B_Follow", true);
                    // The step is a fixed 3 units per second and ignores moveSpeed. The next line
                    // pins y, so only x changes, and the facing is not flipped while chasing.
                    transform.position = Vector3.MoveTowards(transform.position, _Player.transform.position, Time.deltaTime * 3);
                    transform.position = new Vector3(transform.position.x, firstPosition.y, 0);
                }
            }
            else
            {
                moveSpeed = 2;
                myAnim.speed = 1;
                myAnim.SetBool("B_Follow", true);
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(currentPos, transform.position.y, 0), Time.deltaTime * moveSpeed);
                // pos_2 is treated as the left bound. For example, with pos_2 = -3 and pos_1 = 3,
                // the enemy walks to -3, then faces right (scale 1) and heads for 3.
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
            
        }
    }

    IEnumerator IsPlayerAttackRed()
    {
        GetComponent<SpriteRenderer>().color = new Color32(255, 0, 0, 255);
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
    }

    IEnumerator AttackRate()
    {
        // Sets the attack animation for 0.3 seconds. The bullet spawns in parallel after the same
        // delay.
        myAnim.SetBool("B_Attack", true);
        StartCoroutine(WaitSetActive());
                
        yield return new WaitForSeconds(0.3f);
        myAnim.SetBool("B_Attack", false);
    }

    IEnumerator WaitSetActive()
    {
        yield return new WaitForSeconds(0.3f);
        if (Time.time > mAttackRateFire)
        {
            GameObject _InstObjectInst = Instantiate(_InstBullet, _mAttack.position, Quaternion.identity);

            // The bullet gets a force of 250 in the facing direction. If the scale is not exactly
            // ±1, it spawns with no push.
            if (transform.localScale.x == 1)
            {
                _InstObjectInst.GetComponent<Rigidbody2D>().AddForce(new Vector3(1, 0) * 250);
            }
            else if (transform.localScale.x == -1)
            {
                _InstObjectInst.GetComponent<Rigidbody2D>().AddForce(new Vector3(-1, 0) * 250);
            }
            mAttackRateFire = Time.time + mAttackRateFireTime;
        }
    }

    void HRacast()
    {
        Debug.DrawRay(transform.position, Vector2.right * transform.localScale.x * hDistance, Color.red);
        // Scaling Vector2.right by localScale.x makes the ray point the way the sprite faces, out
        // to hDistance, and it only hits layers in layerMask.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * transform.localScale.x, hDistance, layerMask);

        if (hit)
        {
            float _Distance = Vector3.Distance(hit.collider.transform.position, transform.position);
            if (cDistance > _Distance)
            {
                cDistanceBool = true;
            }
            else
            {
                cDistanceBool = false;
            }

            // A hit on anything without a player tag clears the contact, but it can still set
            // cDistanceBool.
            if (hit.collider.tag == "R_Player" || hit.collider.tag == "B_Player")
            {
                //가까우면 공격경계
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
    /// These only raise flags, and Update acts on them next frame, so several hits in one frame
    /// count as a single hit.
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
