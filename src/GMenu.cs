/*
 * Drives the in-game menus: the pause panel with its open and close animations and time freeze,
 * and volume sliders that write straight to Base.instance and save. It also handles the replay and
 * next buttons that reload the GAME scene, and an Escape-triggered rate panel that leads to an
 * exit panel. Most handlers play menuClip at the saved effect volume first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class GMenu : MonoBehaviour {

	// Pause
	public GameObject P_Pause;
	public Animator P_PauseAnim;
	/// <summary>
	/// Records the latest open or close request, so each one-second coroutine can tell whether the
	/// other request overtook it.
	/// </summary>
	private bool isPauseOpen;

	public Slider gSoundSlider;
	public Slider gEffectSlider;

	public GameObject loadSceneBg;

	public Text pLevelNumber;

	// Exit
	public GameObject P_Exit;
	public GameObject P_Rate;

	// Sound
	private AudioSource AudioSource;
	public AudioClip menuClip;

	void Start() {
		gSoundSlider.value = Base.instance.gSound;
		gEffectSlider.value = Base.instance.gEffect;
		AudioSource = GetComponent<AudioSource> ();
	}

	void Update() {
		// Escape shows the rate panel; both of its buttons then hide it and show the exit panel.
		if (Input.GetKeyDown (KeyCode.Escape))  {
			P_Rate.SetActive (true);
		}
	}

	public void P_RateOK() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.syrenix.FireAndWaterRobokid");
		P_Rate.SetActive (false);
		P_Exit.SetActive (true);
	}

	public void P_RateExit() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Rate.SetActive (false);
		P_Exit.SetActive (true);
	}

	public void P_ExitClose() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Exit.SetActive (false);
	}

	public void P_ExitYes() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		Application.Quit ();
	}

	public void TurnLevelMenu() {
		// Time is unfrozen first because WaitForSeconds counts scaled time and would never finish
		// while timeScale is 0.
		Time.timeScale = 1;
		StartCoroutine (TurnLevelMenuIE ());
	}

	IEnumerator TurnLevelMenuIE() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadScene ("LEVEL");
	}

	/// <summary>
	/// newSpeed is the slider value; each change rewrites the whole save file.
	/// </summary>
	public void VolumeGameSound(float newSpeed) {
		Base.instance.gSound = newSpeed;
		Base.instance.Save ();
	}

	public void VolumeGameEffect(float newSpeed) {
		Base.instance.gEffect = newSpeed;
		Base.instance.Save ();
	}

	public void PauseReplay() {
		Time.timeScale = 1;
		StartCoroutine (PauseReplayIE ());
	}

	IEnumerator PauseReplayIE() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		yield return new WaitForSeconds(0.2f);
		loadSceneBg.SetActive (true);
		SceneManager.LoadScene ("GAME");
	}

	public void ClosePausePanel() {
		Time.timeScale = 1;
		isPauseOpen = false;
		StartCoroutine (ClosePauseIE ());
	}

	IEnumerator ClosePauseIE() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_PauseAnim.Play ("APauseClose");
		yield return new WaitForSeconds(1.0f);
		// Hiding is skipped when the panel was reopened during the close animation.
		if (!isPauseOpen) {
			P_Pause.SetActive (false);
		}
	}

	public void OpenPausePanel() {
		// currentLevel is zero-based, so index 4 shows "Level 5 / 20".
		int newLevel = Base.instance.currentLevel + 1;
		pLevelNumber.text = "Level " + newLevel + " / 20";
		isPauseOpen = true;
		StartCoroutine (OpenPauseIE ());
	}

	/// <summary>
	/// Time is frozen only after the one-second open animation, which needs scaled time to play,
	/// and only if the panel was not closed meanwhile.
	/// </summary>
	IEnumerator OpenPauseIE() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Pause.SetActive (true);
		P_PauseAnim.Play ("APauseOpen");
		yield return new WaitForSeconds(1.0f);
		if (isPauseOpen) {
			Time.timeScale = 0;
		}
	}

	public void FinishReplay() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		// With finishLvl false, currentLevel is stepped back by one before saving, so the reloaded
		// GAME scene uses the lower index. With finishLvl true, the index is kept.
		if (!Base.instance.finishLvl) {
			Base.instance.currentLevel--;
		}
		Base.instance.Save ();
		StartCoroutine (FinishNextIE ());
	}

	/// <summary>
	/// Reloads GAME with currentLevel unchanged and does not save here.
	/// </summary>
	public void FinishNext() {
		StartCoroutine (FinishNextIE ());
	}

	IEnumerator FinishNextIE() {
		// Efecto de click
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		yield return new WaitForSeconds(0.2f);
		loadSceneBg.SetActive (true);
		SceneManager.LoadScene ("GAME");
	}
}
