// The example's scenes: what the START, LEVEL and GAME scene files would hold, built on the stand-in
// engine. Only the objects and components that the scripts look up, with their fields set as the
// scene sets them; the art is blank placeholders, and each level is a placeholder that can only be
// finished: three keys, the key door with its lamp, and the goal.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {

	public static void Register() {
		Engine.RegisterScene ("START", Loaded ("START", BuildStart));
		Engine.RegisterScene ("LEVEL", Loaded ("LEVEL", BuildLevel));
		Engine.RegisterScene ("GAME", Loaded ("GAME", BuildGame));
	}

	static Action Loaded(string name, Action build) {
		return () => {
			Console.WriteLine ("--- scene " + name + " ---");
			build ();
		};
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject (name);
		if (parent) {
			g.transform.parent = parent.transform;
		}
		g.SetActive (active);
		return g;
	}

	static GameObject At(GameObject g, float x, float y) {
		g.transform.position = new Vector3 (x, y, 0);
		return g;
	}

	static Button Btn(string name, UnityAction onClick, GameObject parent = null) {
		Button b = Obj (name, parent).AddComponent<Button> ();
		b.onClick.AddListener (onClick);
		return b;
	}

	static Slider Slide(string name, UnityAction<float> onChange, GameObject parent) {
		Slider s = Obj (name, parent).AddComponent<Slider> ();
		s.onValueChanged.AddListener (onChange);
		return s;
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// A script on its own object, with the AudioSource it plays from.
	/// </summary>
	static T Sound<T>(string name) where T : MonoBehaviour, new() {
		GameObject g = Obj (name);
		g.AddComponent<AudioSource> ();
		return g.AddComponent<T> ();
	}

	static void RateAndExit(GameObject rate, UnityAction ok, UnityAction later, GameObject exit, UnityAction yes, UnityAction close) {
		Btn ("P_RateOK", ok, rate);
		Btn ("P_RateExit", later, rate);
		Btn ("P_ExitYes", yes, exit);
		Btn ("P_ExitClose", close, exit);
	}

	static void BuildStart() {
		Obj ("Base").AddComponent<Base> ();
		SMenu menu = Sound<SMenu> ("SMenu");
		menu.menuClip = Clip ("menu");
		menu.P_Rate = Obj ("P_Rate", null, false);
		menu.P_Exit = Obj ("P_Exit", null, false);
		menu.P_Csoon = Obj ("P_Csoon", null, false);
		Btn ("LMenu", menu.LMenu);
		Btn ("P_ExitOpen", menu.P_ExitOpen);
		Btn ("OpenRate", menu.OpenRate);
		Btn ("P_CsoonOpen", menu.P_CsoonOpen);
		Btn ("P_CsoonClose", menu.P_CsoonClose, menu.P_Csoon);
		RateAndExit (menu.P_Rate, menu.P_RateOK, menu.P_RateExit, menu.P_Exit, menu.P_ExitYes, menu.P_ExitClose);
	}

	static void BuildLevel() {
		Obj ("Base").AddComponent<Base> ();
		LMenu menu = Sound<LMenu> ("LMenu");
		menu.menuClip = Clip ("menu");
		menu.loadSceneBg = Obj ("loadSceneBg", null, false);
		menu.P_Config = Obj ("P_Config", null, false);
		menu.P_Rate = Obj ("P_Rate", null, false);
		menu.P_Exit = Obj ("P_Exit", null, false);
		menu.gSoundSlider = Slide ("gSoundSlider", menu.VolumeGameSound, menu.P_Config);
		menu.gEffectSlider = Slide ("gEffectSlider", menu.VolumeGameEffect, menu.P_Config);
		Btn ("StartGame", menu.StartGame);
		Btn ("TurnMenu", menu.TurnMenu);
		Btn ("OpenConfig", menu.OpenConfig);
		Btn ("CloseConfig", menu.CloseConfig, menu.P_Config);
		RateAndExit (menu.P_Rate, menu.P_RateOK, menu.P_RateExit, menu.P_Exit, menu.P_ExitYes, menu.P_ExitClose);

		Level level = Sound<Level> ("Level");
		level.menuClip = Clip ("menu");
		level.loadSceneBg = menu.loadSceneBg;
		Button[] buttons = Enumerable.Range (1, 20).Select (n => Btn ("LBtn" + n, level.LoadLevel)).ToArray ();
		level.levelButtons = buttons.Skip (1).ToArray ();
		level.lockIcons = level.levelButtons.Select (b => Obj ("Lock", b.gameObject).AddComponent<Image> ()).ToArray ();
		level.levelName = level.levelButtons.Select (b => Obj ("Name", b.gameObject, false)).ToArray ();
		level.levelFinishTimeText = buttons.Select (b => Obj ("Time", b.gameObject).AddComponent<Text> ()).ToArray ();

		LAnim anim = Sound<LAnim> ("LAnim");
		anim.Anim = anim.gameObject.AddComponent<Animator> ();
		anim.menuClip = Clip ("menu");
		Btn ("Anim10", anim.Anim10);
		Btn ("Anim1020", anim.Anim1020);

		Sound<LCamera> ("LCamera").gameClip = Clip ("level music");
	}

	static void BuildGame() {
		Obj ("Base").AddComponent<Base> ();
		Obj ("BBanner").AddComponent<BBanner> ();

		GMenu menu = Sound<GMenu> ("GMenu");
		menu.menuClip = Clip ("menu");
		menu.loadSceneBg = Obj ("loadSceneBg", null, false);
		menu.P_Pause = Obj ("P_Pause", null, false);
		menu.P_PauseAnim = menu.P_Pause.AddComponent<Animator> ();
		menu.pLevelNumber = Obj ("pLevelNumber", menu.P_Pause).AddComponent<Text> ();
		menu.gSoundSlider = Slide ("gSoundSlider", menu.VolumeGameSound, menu.P_Pause);
		menu.gEffectSlider = Slide ("gEffectSlider", menu.VolumeGameEffect, menu.P_Pause);
		menu.P_Rate = Obj ("P_Rate", null, false);
		menu.P_Exit = Obj ("P_Exit", null, false);
		Btn ("OpenPausePanel", menu.OpenPausePanel);
		Btn ("ClosePausePanel", menu.ClosePausePanel, menu.P_Pause);
		Btn ("PauseReplay", menu.PauseReplay, menu.P_Pause);
		Btn ("TurnLevelMenu", menu.TurnLevelMenu, menu.P_Pause);
		RateAndExit (menu.P_Rate, menu.P_RateOK, menu.P_RateExit, menu.P_Exit, menu.P_ExitYes, menu.P_ExitClose);

		Controller controller = Obj ("Controller").AddComponent<Controller> ();
		controller.P_Notice = Obj ("P_Notice", null, false);
		controller.P_Finish = Obj ("P_Finish", null, false);
		Btn ("FinishReplay", menu.FinishReplay, controller.P_Finish);
		Btn ("FinishNext", menu.FinishNext, controller.P_Finish);

		foreach (string player in new[] { "R_Player", "B_Player" }) {
			GameObject p = At (Obj (player), player == "R_Player" ? 0 : -2, 0);
			p.tag = player;
			p.AddComponent<BoxCollider2D> ().isTrigger = true;
		}

		GameObject view = Obj ("Main Camera");
		view.AddComponent<UnityEngine.Camera> ();
		view.AddComponent<AudioSource> ();
		Camera follow = view.AddComponent<Camera> ();
		follow.gameClip = Enumerable.Range (1, 4).Select (n => Clip ("game music " + n)).ToArray ();
		follow.cBounds = At (Obj ("CameraBounds"), 10, 0).AddComponent<BoxCollider2D> ();
		follow.cBounds.size = new Vector2 (40, 20);

		LInstance levels = Obj ("LInstance").AddComponent<LInstance> ();
		levels.parentObject = Obj ("Level");
		levels.sLevel = Enumerable.Range (1, 20).Select (n => LevelPrefab ("Level" + n)).ToArray ();
		levels.tutsLevelPath = LevelPrefab ("Tutorial");
	}

	/// <summary>
	/// Keys at x 4, 8 and 12, the key door and its lamp at 16, the goal at 20.
	/// </summary>
	static GameObject LevelPrefab(string name) {
		GameObject level = Obj (name);
		for (int i = 1; i <= 3; i++) {
			GameObject key = At (Obj ("GKey" + i, level), 4 * i, 0);
			key.tag = "GKey";
			key.AddComponent<BoxCollider2D> ().isTrigger = true;
			key.AddComponent<AudioSource> ();
			Obs_13 pickup = key.AddComponent<Obs_13> ();
			pickup.coinClip = Clip ("coin");
			pickup._InstExp = Obj ("Exp", key, false);
		}
		GameObject door = At (Obj ("KeyDoor", level), 16, 0);
		door.AddComponent<BoxCollider2D> ();
		door.AddComponent<Obs_14> ();
		Obs_16 lamp = At (Obj ("Lamp", level), 16, 2).AddComponent<Obs_16> ();
		lamp.finishLamp_R = Obj ("LampRed", lamp.gameObject);
		lamp.finishLamp_G = Obj ("LampGreen", lamp.gameObject, false);
		GameObject goal = At (Obj ("Goal", level), 20, 0);
		goal.AddComponent<BoxCollider2D> ().isTrigger = true;
		goal.AddComponent<Obs_15> ();
		return Engine.Prefab (level);
	}
}
