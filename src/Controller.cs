using UnityEngine;
using System.Collections;

/// <summary>
/// The game scene's state. Pickups, doors and the goal raise its flags; Update applies them.
/// </summary>
public class Controller : MonoBehaviour {

	public static Controller instance;

	public bool isDiePlayer;
	public bool isFinish;

	// Keys
	public bool isGKeyBool;
	public int isGKeyCount;
	public bool NotifyKeyBool;

	// Energy
	public float currentEnergy_R = 100;
	public float currentEnergy_B = 100;
	public bool isGREBool;
	public bool isGBEBool;

	// Panels
	public GameObject P_Notice;
	public GameObject P_Finish;

	private float startTime;
	private bool finishSaved;

	/// <summary>
	/// Each load of GAME makes a new Controller, which replaces the old one.
	/// </summary>
	void Awake() {
		instance = this;
	}

	void Start() {
		startTime = Time.time;
	}

	void Update() {
		if (isGKeyBool) {
			isGKeyBool = false;
			isGKeyCount++;
		}

		if (isGREBool) {
			isGREBool = false;
			currentEnergy_R = 100;
		}
		if (isGBEBool) {
			isGBEBool = false;
			currentEnergy_B = 100;
		}

		if (NotifyKeyBool) {
			NotifyKeyBool = false;
			StartCoroutine (NotifyKeyIE ());
		}

		// isFinish stays set, so the result is written once per level.
		if (isFinish && !finishSaved) {
			finishSaved = true;
			FinishLevel ();
		}
	}

	IEnumerator NotifyKeyIE() {
		P_Notice.SetActive (true);
		yield return new WaitForSeconds(2f);
		P_Notice.SetActive (false);
	}

	/// <summary>
	/// Below the last level the next one is unlocked and becomes currentLevel, with finishLvl
	/// false; on the last level currentLevel stays and finishLvl is true.
	/// </summary>
	void FinishLevel() {
		int level = Base.instance.currentLevel;
		Base.instance.levelFinishTime [level] = Time.time - startTime;
		Base.instance.lvlTuts = true;

		if (level < Base.instance.levels.Length - 1) {
			Base.instance.levels [level + 1] = true;
			Base.instance.currentLevel = level + 1;
			Base.instance.finishLvl = false;
		} else {
			Base.instance.finishLvl = true;
		}
		Base.instance.Save ();

		P_Finish.SetActive (true);
		BBanner.instance.ShowAds ();
	}
}
