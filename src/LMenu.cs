/*
 * Runs the level-select scene menus. A config panel's sliders write the volumes to Base.instance
 * and save. Buttons load the GAME or START scene after a 0.2-second click sound. Escape opens a
 * rate panel that leads to an exit panel, which can quit the app.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LMenu : MonoBehaviour {

	// Sprites
	public Sprite SOpen;
	public Sprite SClose;

	// Button Sound
	public Button Sound;

	// Config
	public GameObject P_Config;
	public Slider gSoundSlider;
	public Slider gEffectSlider;

	// LoadScene
	public GameObject loadSceneBg;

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
		// Escape never closes anything; it only shows the rate panel again.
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

	/// <summary>
	/// Each slider change writes the whole save file, and the value is stored without clamping.
	/// </summary>
	public void VolumeGameSound(float newSpeed) {
		Base.instance.gSound = newSpeed;
		Base.instance.Save ();
	}

	public void VolumeGameEffect(float newSpeed) {
		Base.instance.gEffect = newSpeed;
		Base.instance.Save ();
	}

	public void StartGame() {
		StartCoroutine (StartGameIE ());
	}

	IEnumerator StartGameIE() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		// WaitForSeconds uses scaled time, so a timeScale of 0 here would stall the scene change.
		yield return new WaitForSeconds(0.2f);
		// loadSceneBg is shown only after the delay, right before LoadScene replaces the scene.
		loadSceneBg.SetActive (true);
		SceneManager.LoadScene ("GAME");
	}

	public void TurnMenu() {
		StartCoroutine (TurnMenuIE ());
	}

	IEnumerator TurnMenuIE() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadScene ("START");
	}

	public void OpenConfig() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Config.SetActive (true);
	}

	public void CloseConfig() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Config.SetActive (false);
	}
}
