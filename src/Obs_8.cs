/*
 * Each frame casts a ray straight down, v_distance long, against layerMask; when the first
 * collider hit is tagged R_Player or B_Player, the body is handed over to physics simulation.
 */
using UnityEngine;

public class Obs_8 : MonoBehaviour
{
    public float v_distance;
    public LayerMask layerMask;
    private Rigidbody2D myRB;

    void Start()
    {
        myRB = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        Debug.DrawRay(transform.position, Vector2.down * v_distance, Color.red);
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, v_distance, layerMask);

        if(hit)
        {
            if(hit.collider.tag == "R_Player" || hit.collider.tag == "B_Player")
            {
                // Nothing sets it back, so the change is permanent.
                myRB.isKinematic = false;
            }
        }
    }
}
