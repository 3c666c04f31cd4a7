/*
 * When a B_Player collider enters this trigger on a BLaser-tagged object, it plays openClip once
 * and latches laserBool; the !laserBool check keeps the sound from repeating.
 */
using UnityEngine;

public class TInfo02 : MonoBehaviour
{
    private Animator myAnim;
    private bool laserBool;

    private AudioSource AudioSource;
    public AudioClip openClip;

    public GameObject _laser;

    void Start()
    {
        AudioSource = GetComponent<AudioSource>();
        myAnim = GetComponent<Animator>();
    }

    void Update()
    {
        // Once latched, each frame sets BKopen and hides _laser.
        if(laserBool)
        {
            myAnim.SetBool("BKopen", true);
            _laser.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(!laserBool && coll.tag == "B_Player" && gameObject.tag == "BLaser")
        {
            AudioSource.PlayOneShot(openClip, Base.instance.gEffect);
            laserBool = true;
        }
    }
}
