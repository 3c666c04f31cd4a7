/*
 * Drives the example's START, LEVEL and GAME scenes through clicks, key presses and frames, then
 * checks panels, animator states, time scale, music and saved values. Save writes a chosen level
 * and any changes through START's Base, so the next Load reads them. Shown reads
 * activeInHierarchy, so a panel counts as hidden when it or a parent is inactive. State names the
 * first of four animator states that matches.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menus, level loading, the camera and the ads, in the example's scenes.
/// </summary>
public class MenuTests : Play {

	static bool Shown(string name) {
		return Engine.Find (name).activeInHierarchy;
	}

	static string State(string name) {
		Animator anim = Engine.Find (name).GetComponent<Animator> ();
		// Gives null when the state is none of the four, which makes the Assert.Equal checks fail.
		return new[] { "L01", "L02", "APauseOpen", "APauseClose" }.FirstOrDefault (s => anim.GetCurrentAnimatorStateInfo (0).IsName (s));
	}

	static void Save(int currentLevel, Action<Base> change = null) {
		// Loading START first gives a Base.instance that has read the save before it is changed
		// and written.
		Load ("START");
		Base.instance.currentLevel = currentLevel;
		change?.Invoke (Base.instance);
		Base.instance.Save ();
	}

	[Fact]
	public void StartScreenPanelsLeadThroughRateToExit() {
		Load ("START");
		// Input.GetKeyDown sees the key only during the frame after the press, so a frame runs
		// before the check.
		Engine.Press (KeyCode.Escape);
		Engine.Frame ();
		Assert.True (Shown ("P_Rate"));
		// Application.OpenURL prints its address, so the output is checked for the store address's
		// start.
		Assert.Contains ("open URL: https://play.google.com/store/apps/details?id=", Printed (() => Click ("P_RateOK")));
		Assert.True (Shown ("P_Exit") && !Shown ("P_Rate"));
		Click ("P_ExitClose");
		Assert.False (Shown ("P_Exit"));
		Click ("P_ExitOpen");
		Click ("P_RateExit");
		Click ("P_CsoonOpen");
		Assert.True (Shown ("P_Csoon"));
		Click ("P_CsoonClose");
		Assert.False (Shown ("P_Csoon"));
		// Application.Quit only sets Engine.QuitRequested, so the scene stays and LMenu can still
		// be clicked.
		Click ("P_ExitYes");
		Assert.True (Engine.QuitRequested);
		Click ("LMenu");
		Assert.Equal ("LEVEL", Engine.SceneName);
	}

	[Fact]
	public void LevelMenuShowsLocksTimesPageAndVolumes() {
		// At currentLevel 12 the menu opens on the second page, state L02, and Anim10 and Anim1020
		// switch the pages.
		Save (12, save => {
			save.levels [1] = true;
			save.levelFinishTime [0] = 125.7f;
		});
		Load ("LEVEL");
		Level level = Engine.Find ("Level").GetComponent<Level> ();
		Assert.True (level.levelButtons [0].enabled && !level.lockIcons [0].gameObject.activeSelf && level.levelName [0].activeSelf);
		Assert.True (!level.levelButtons [1].enabled && level.lockIcons [1].gameObject.activeSelf && !level.levelName [1].activeSelf);
		// 125.7 seconds is 2 minutes and 5.7 seconds, shown as 02 : 05, so the seconds are cut
		// rather than rounded; an unplayed level shows 00 : 00.
		Assert.Equal ("02 : 05", level.levelFinishTimeText [0].text);
		Assert.Equal ("00 : 00", level.levelFinishTimeText [19].text);

		Assert.Equal ("L02", State ("LAnim"));
		Click ("Anim10");
		Assert.Equal ("L01", State ("LAnim"));
		Click ("Anim1020");
		Assert.Equal ("L02", State ("LAnim"));

		AudioSource music = Engine.Find ("LCamera").GetComponent<AudioSource> ();
		Assert.True (music.isPlaying);
		Click ("OpenConfig");
		// Slider.value clamps to 0..1 and fires onValueChanged only on a change, so each value
		// must differ from the slider's current one to reach the volumes.
		Engine.Find ("gSoundSlider").GetComponent<Slider> ().value = 0.2f;
		Engine.Find ("gEffectSlider").GetComponent<Slider> ().value = 0.9f;
		Engine.Frame ();
		Assert.Equal (0.2f, music.volume);
		Click ("CloseConfig");
		Assert.False (Shown ("P_Config"));
		// Reloading LEVEL shows that the volumes set in the config panel were saved.
		Load ("LEVEL");
		Assert.Equal (0.2f, Base.instance.gSound);
		Assert.Equal (0.9f, Base.instance.gEffect);
	}

	[Fact]
	public void LevelButtonsChooseTheLevelOnlyWhenOpen() {
		Save (0, save => save.levels [1] = true);
		Load ("LEVEL");
		Assert.Equal ("L01", State ("LAnim"));
		// Engine.Click gives false for a button it does not press; level 3 stays disabled because
		// only levels[1] is unlocked.
		Assert.False (Engine.Click (Engine.Find ("LBtn3").GetComponent<Button> ()));
		// The second button sets index 1 and spawns the Level2 prefab in GAME.
		Click ("LBtn2");
		Assert.Equal ("GAME", Engine.SceneName);
		Assert.Equal (1, Base.instance.currentLevel);
		Assert.NotNull (Engine.Find ("Level2(Clone)"));

		Load ("LEVEL");
		Click ("TurnMenu");
		Assert.Equal ("START", Engine.SceneName);
		Load ("LEVEL");
		Click ("StartGame");
		Assert.Equal ("GAME", Engine.SceneName);
	}

	[Fact]
	public void PausePanelFreezesTimeAndCloses() {
		Save (4);
		Load ("GAME");
		// Save(4) shows as Level 5 / 20. The time scale stays 1 while the open animation plays and
		// is 0 after 0.6 s; Time.time then stops, since it is scaled time.
		Click ("OpenPausePanel");
		Assert.Equal ("Level 5 / 20", Engine.Find ("pLevelNumber").GetComponent<Text> ().text);
		Assert.Equal ("APauseOpen", State ("P_Pause"));
		Assert.Equal (1f, Time.timeScale);
		Engine.Run (0.6f);
		Assert.Equal (0f, Time.timeScale);
		float frozen = Time.time;
		Engine.Run (0.5f);
		Assert.Equal (frozen, Time.time);
		// Closing restores the time scale at once and hides the panel after its close animation.
		Click ("ClosePausePanel");
		Assert.Equal ("APauseClose", State ("P_Pause"));
		Assert.Equal (1f, Time.timeScale);
		Engine.Run (0.6f);
		Assert.False (Shown ("P_Pause"));
		// Opening and closing at once must not leave a freeze pending: a second later time still
		// runs and the panel is hidden.
		Click ("OpenPausePanel");
		Click ("ClosePausePanel");
		Engine.Run (1f);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Shown ("P_Pause"));

		// Closing and reopening after a freeze ends with the panel shown and time frozen, so a
		// pending hide from the first close must not win.
		Click ("OpenPausePanel");
		Engine.Run (1f);
		Click ("ClosePausePanel");
		Click ("OpenPausePanel");
		Engine.Run (1f);
		Assert.True (Shown ("P_Pause"));
		Assert.Equal (0f, Time.timeScale);
		// Replay leaves GAME loaded with the panel hidden.
		Click ("PauseReplay");
		Assert.False (Shown ("P_Pause"));
		Assert.Equal ("GAME", Engine.SceneName);
		Click ("OpenPausePanel");
		Engine.Run (1f);
		Click ("TurnLevelMenu");
		Assert.Equal ("LEVEL", Engine.SceneName);

		Load ("GAME");
		// Escape in GAME opens the rate panel too, and P_RateExit leads on to the exit panel.
		Engine.Press (KeyCode.Escape);
		Engine.Frame ();
		Click ("P_RateExit");
		Assert.True (Shown ("P_Exit"));
	}

	[Fact]
	public void FinishReplayStepsBackOnlyBelowTheLastLevel() {
		// Finishing index 5 moves currentLevel to 6; FinishReplay steps it back to 5 so Level6
		// loads again, and FinishNext then loads Level7.
		Save (5, save => save.lvlTuts = true);
		Load ("GAME");
		Move ("R_Player", 20);
		Click ("FinishReplay");
		Assert.Equal (5, Base.instance.currentLevel);
		Assert.NotNull (Engine.Find ("Level6(Clone)"));
		Move ("R_Player", 20);
		Click ("FinishNext");
		Assert.NotNull (Engine.Find ("Level7(Clone)"));

		// On index 19 finishing does not raise the level, so replay must not step back: it stays
		// 19 with Level20.
		Save (19);
		Load ("GAME");
		Move ("R_Player", 20);
		Click ("FinishReplay");
		Assert.Equal (19, Base.instance.currentLevel);
		Assert.NotNull (Engine.Find ("Level20(Clone)"));
	}

	[Fact]
	public void TutorialReplacesLevelOneUntilItIsDone() {
		// Without lvlTuts the Tutorial prefab takes level 1's place under the Level object; once
		// lvlTuts is saved, Level1 is spawned there.
		Load ("GAME");
		Assert.Same (Engine.Find ("Level").transform, Engine.Find ("Tutorial(Clone)").transform.parent);
		Assert.Null (Engine.Find ("Level1(Clone)"));
		Save (0, save => save.lvlTuts = true);
		Load ("GAME");
		Assert.Same (Engine.Find ("Level").transform, Engine.Find ("Level1(Clone)").transform.parent);
	}

	[Fact]
	public void CameraFollowsThePlayerInsideTheBoundsWithMusic() {
		Load ("GAME");
		GameObject view = Engine.Find ("Main Camera");
		AudioSource music = view.GetComponent<AudioSource> ();
		Assert.True (music.isPlaying);
		Assert.StartsWith ("game music ", music.clip.name);
		// Inside the bounds the camera takes the player's x and y.
		Move ("R_Player", 5, 3);
		Assert.Equal (new Vector3 (5, 3, 0), view.transform.position);
		// Past the bounds, x is 30 less the view's half width, which is 5 times the 1280/720
		// aspect of Screen, about 8.89; that gives about 21.11. The y stops at -5.
		Move ("R_Player", 100, -50);
		Assert.Equal (new Vector3 (30 - 5 * 1280 / 720f, -5, 0), view.transform.position);

		// With the red player destroyed, the camera follows the blue one.
		UnityEngine.Object.Destroy (Engine.Find ("R_Player"));
		Move ("B_Player", 3, 0);
		Assert.Equal (new Vector3 (3, 0, 0), view.transform.position);

		// Once isDiePlayer is set, the camera stays at x 3 and the music stops, with its volume
		// taken from gSound.
		Base.instance.gSound = 0.3f;
		Controller.instance.isDiePlayer = true;
		Move ("B_Player", 6, 0);
		Assert.Equal (3f, view.transform.position.x);
		Assert.False (music.isPlaying);
		Assert.Equal (0.3f, music.volume);
	}

	[Fact]
	public void AdIsShownAtMostOnceAMinute() {
		Load ("GAME");
		// An ad 50 seconds ago is too recent; one two minutes ago lets ShowAds print an
		// interstitial.
		Base.instance.adsTime = DateTime.Now.AddSeconds (-50);
		Assert.DoesNotContain ("interstitial", Printed (BBanner.instance.ShowAds));
		Base.instance.adsTime = DateTime.Now.AddMinutes (-2);
		Assert.Contains ("interstitial", Printed (BBanner.instance.ShowAds));
		// Loading START stamps adsTime with the current time; five seconds of slack covers the
		// load.
		Load ("START");
		Assert.InRange (DateTime.Now - Base.instance.adsTime, TimeSpan.Zero, TimeSpan.FromSeconds (5));
	}
}
