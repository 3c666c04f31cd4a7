/*
 * Runs the start-scene menus. Escape or the exit button shows the rate panel, whose choices lead
 * to an exit panel that can quit. There is also a coming-soon panel and a button that loads the
 * LEVEL scene after a 0.2-second click sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SMenu : MonoBehaviour {

	// Pop up Rate
	public GameObject P_Rate;

	// Exit
	public GameObject P_Exit;

	// Comeing Soon
	public GameObject P_Csoon;

	// Sound
	private AudioSource AudioSource;
	public AudioClip menuClip;

	void Start() {
		AudioSource = GetComponent<AudioSource> ();
	}

	void Update() {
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

	/// <summary>
	/// Opens the rate panel, not the exit panel; in this class the exit panel is shown only by the
	/// rate panel's two buttons.
	/// </summary>
	public void P_ExitOpen() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Rate.SetActive (true);
	}

	public void P_ExitClose() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Exit.SetActive (false);
	}

	public void P_ExitYes() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		Application.Quit ();
	}

	public void LMenu() {
		StartCoroutine (LMenuIE ());
	}

	IEnumerator LMenuIE() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadScene ("LEVEL");
	}

	/// <summary>
	/// Opens the same URL as P_RateOK, without a click sound or any panel change.
	/// </summary>
	public void OpenRate() {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.syrenix.FireAndWaterRobokid");
	}

	public void P_CsoonOpen() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Csoon.SetActive (true);
	}

	public void P_CsoonClose() {
		AudioSource.PlayOneShot (menuClip, Base.instance.gEffect);
		P_Csoon.SetActive (false);
	}
}
