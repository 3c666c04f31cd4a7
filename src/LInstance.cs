/*
 * In Awake, spawns tutsLevelPath when lvlTuts is false and currentLevel is 0, otherwise
 * sLevel[currentLevel], parenting it under parentObject.
 */
using UnityEngine;

public class LInstance : MonoBehaviour {

	public GameObject[] sLevel;
	public GameObject parentObject;
	public GameObject tutsLevelPath;

	void Awake() {
		if (Base.instance.lvlTuts == false && Base.instance.currentLevel == 0) {
			GameObject sLevelTuts = GameObject.Instantiate (tutsLevelPath);
			sLevelTuts.transform.parent = parentObject.transform;
		} else {
			InitializeSpawn ();
		}
	}

	void InitializeSpawn() {
		int r = Base.instance.currentLevel;
		// currentLevel must be a valid sLevel index.
		GameObject sLevelG = GameObject.Instantiate (sLevel [r]);
		sLevelG.transform.parent = parentObject.transform;
	}
}
