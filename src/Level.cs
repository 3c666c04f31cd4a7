/*
 * Builds the level-select screen from Base.instance: unlock flags enable buttons and show level
 * names, and saved finish times fill the time labels as minutes and seconds. A click maps the
 * selected button's name LBtnN to currentLevel N-1, saves, and loads the GAME scene after a
 * 0.2-second click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class Level : MonoBehaviour {

	private int[] stars;
	private bool[] levels;

	public Button[] levelButtons;
	public GameObject[] levelName;
	public Image[] lockIcons;
	public Text[] levelFinishTimeText;
	
	public GameObject loadSceneBg;

	private AudioSource AudioSource;
	public AudioClip menuClip;

	void Start() {
		AudioSource = GetComponent<AudioSource> ();
		InitializeLevelMenu ();
	}

	void InitializeLevelMenu() {
		levels = Base.instance.levels;	

		// Flag i drives UI slot i-1, so levels[1] governs levelButtons[0]. A set flag hides the
		// lock and shows the name; a clear flag disables the button.
		for (int i = 1; i < levels.Length; i++) {
			if (levels [i]) {
				lockIcons [i - 1].gameObject.SetActive (false);
				levelName [i - 1].SetActive (true);
			} else {
				levelButtons [i - 1].enabled = false;
			}
		}

		float[] newTimes = Base.instance.levelFinishTime;
		// levelFinishTimeText needs at least as many entries as levelFinishTime.
		for (int i = 0; i < newTimes.Length; i++) {
			// For 125.4 seconds, Floor(2.09) gives "02" and Floor(5.4) gives "05", shown as "02 :
			// 05".
			string nTime1 = Mathf.Floor (newTimes [i] / 60).ToString ("00");
			string nTime2 = Mathf.Floor (newTimes [i] % 60).ToString ("00");
			levelFinishTimeText [i].text = nTime1 + " : " + nTime2;
		}
	}

	public void LoadLevel() {
		// A name not listed below leaves currentLevel unchanged, but it is still saved and GAME
		// still loads.
		string buttonName = EventSystem.current.currentSelectedGameObject.name;

		switch (buttonName) {
		case "LBtn1":
			Base.instance.currentLevel = 0;
			break;
		case "LBtn2":
			Base.instance.currentLevel = 1;
			break;
		case "LBtn3":
			Base.instance.currentLevel = 2;
			break;
		case "LBtn4":
			Base.instance.currentLevel = 3;
			break;
		case "LBtn5":
			Base.instance.currentLevel = 4;
			break;
		case "LBtn6":
			Base.instance.currentLevel = 5;
			break;
		case "LBtn7":
			Base.instance.currentLevel = 6;
			break;
		case "LBtn8":
			Base.instance.currentLevel = 7;
			break;
		case "LBtn9":
			Base.instance.currentLevel = 8;
			break;
		case "LBtn10":
			Base.instance.currentLevel = 9;
			break;
		case "LBtn11":
			Base.instance.currentLevel = 10;
			break;
		case "LBtn12":
			Base.instance.currentLevel = 11;
			break;
		case "LBtn13":
			Base.instance.currentLevel = 12;
			break;
		case "LBtn14":
			Base.instance.currentLevel = 13;
			break;
		case "LBtn15":
			Base.instance.currentLevel = 14;
			break;
		case "LBtn16":
			Base.instance.currentLevel = 15;
			break;
		case "LBtn17":
			Base.instance.currentLevel = 16;
			break;
		case "LBtn18":
			Base.instance.currentLevel = 17;
			break;
		case "LBtn19":
			Base.instance.currentLevel = 18;
			break;
		case "LBtn20":
			Base.instance.currentLevel = 19;
			break;
		}

		Base.instance.Save ();
		StartCoroutine (LoadLevelIE ());
	}

	IEnumerator LoadLevelIE() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		yield return new WaitForSeconds(0.2f);
		loadSceneBg.SetActive (true);
		SceneManager.LoadScene ("GAME");
	}
}
