/*
 * Each frame finds the player by tag, trying R_Player before B_Player. It activates each _sObject
 * entry whose x is below the player's x plus 30 and deactivates the rest; a player at x 10 keeps
 * objects below x 40 active.
 */
using UnityEngine;

public class LSActive : MonoBehaviour {

	private GameObject _PlayerPos;
	
	public GameObject[] _sObject;

	void Start() {

	}

	void Update () {
		if (GameObject.FindGameObjectWithTag ("R_Player")) {
			_PlayerPos = GameObject.FindGameObjectWithTag ("R_Player");
		} else if(GameObject.FindGameObjectWithTag ("B_Player")) {
			_PlayerPos = GameObject.FindGameObjectWithTag ("B_Player");
		}

		// If neither tag is found this frame, the last player found is still used.
		if (_PlayerPos) {
			for (int i = 0; i < _sObject.Length; i++) {
				if (_sObject [i]) {
					if (_PlayerPos.transform.position.x + 30 > _sObject [i].transform.position.x) {
						_sObject [i].SetActive (true);
					} else {
						_sObject [i].SetActive (false);
					}
				}
			}
		}
	}
}
