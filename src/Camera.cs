/*
 * Moves an orthographic camera after the player, kept inside the cBounds box, and plays one
 * randomly chosen background track. Start stores the box corners and picks the clip. Each frame,
 * Update stops the music on death or finish and sets the volume from Base.instance.gSound. While
 * the player lives, it also looks up the player again and clamps the camera's centre.
 */
using UnityEngine;

public class Camera : MonoBehaviour {

	private GameObject _player;
	private Vector3 _min;
	private Vector3 _max;
	private float cameraHalfWidth;
	private float diffCam;

	public BoxCollider2D cBounds;

	private AudioSource AudioSource;
	public AudioClip[] gameClip;

	// Use this for initialization
	void Start () {

		_min = cBounds.bounds.min;
		_max = cBounds.bounds.max;
		AudioSource = this.GetComponent<AudioSource>();

		// The integer overload of Random.Range excludes its upper bound, so rd is 1 to 4. Those
		// values map to gameClip[0] through gameClip[3].
		int rd = Random.Range (1, 5);

		if (rd == 5) {
			return;
		}

		switch (rd) {

		case 1:
			AudioSource.clip = gameClip[0];
			break;
		case 2:
			AudioSource.clip = gameClip[1];
			break;
		case 3:
			AudioSource.clip = gameClip[2];
			break;
		case 4:
			AudioSource.clip = gameClip[3];
			break;
		}
		AudioSource.Play();
	}
	
	// Update is called once per frame
	void Update () {

		if (Controller.instance.isDiePlayer || Controller.instance.isFinish) {
			AudioSource.Stop ();
		}
		AudioSource.volume = Base.instance.gSound;

		if (!Controller.instance.isDiePlayer) {

			if (GameObject.FindGameObjectWithTag ("R_Player")) {
				_player = GameObject.FindGameObjectWithTag ("R_Player");
			} else if (GameObject.FindGameObjectWithTag ("B_Player")) {
				_player = GameObject.FindGameObjectWithTag ("B_Player");
			}
		
			//get the target position from the player
			float x = _player.transform.position.x;
			float y = _player.transform.position.y;
		
			//calculate camera half width
			cameraHalfWidth = this.GetComponent<UnityEngine.Camera> ().orthographicSize * ((float)Screen.width / (float)Screen.height);
		
			//clamp the target position in boundaries
			x = Mathf.Clamp (x, _min.x + cameraHalfWidth, _max.x - cameraHalfWidth);
			y = Mathf.Clamp (y, _min.y + this.GetComponent<UnityEngine.Camera> ().orthographicSize, _max.y - this.GetComponent<UnityEngine.Camera> ().orthographicSize);

			if (y > 8.5f) {
			
				diffCam = 0f;
			}

			if (y < 0f) {

				diffCam = 0f;
			}

			if (y > 0f && y < 8.5f) {

				diffCam = 0.25f;
			}

			// The camera keeps its own z so it stays at the same depth in front of the scene.
			transform.position = new Vector3 (x, y, transform.position.z);
		}
	}
}
