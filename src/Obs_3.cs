using UnityEngine;

public class Obs_3 : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Half a turn per second about Z, whatever the frame rate.
		transform.Rotate (0f, 0f, 180f * Time.deltaTime);
	}
}
