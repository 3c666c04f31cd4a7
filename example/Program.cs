// The example: a console host that plays the Unity player's part on the stand-in engine. It loads
// START, then reads one command a line until quit or the end of input (see the README), runs the
// frames and prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		Scenes.Register ();
		SceneManager.LoadScene ("START");
		Engine.Run (0.5f);
		List<string> before = State ();
		before.ForEach (Console.WriteLine);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words [0] == "quit") {
				break;
			}
			Console.WriteLine ("> " + line.Trim ());
			try {
				Command (words);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
			List<string> after = State ();
			after.Where (l => words [0] == "show" || !before.Contains (l)).ToList ().ForEach (Console.WriteLine);
			before = after;
		}
		if (Engine.QuitRequested) {
			Console.WriteLine ("the game quit");
		}
	}

	static float Number(string text) {
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Each command runs half a second of frames, show one frame and wait its seconds.
	/// </summary>
	static void Command(string[] words) {
		GameObject target = words.Length > 1 ? Engine.Find (words [1]) : null;
		switch (words [0]) {
		case "click":
			Button button = target ? target.GetComponent<Button> () : null;
			if (!button) {
				Console.WriteLine ("no button " + words [1]);
			} else if (!Engine.Click (button)) {
				Console.WriteLine (words [1] + " is disabled or hidden: refused");
			}
			break;
		case "key":
			if (words [1] != "escape") {
				throw new ArgumentException ("only the escape key is used");
			}
			Engine.Press (KeyCode.Escape);
			break;
		case "slider":
			Slider slider = target ? target.GetComponent<Slider> () : null;
			if (!slider || !target.activeInHierarchy) {
				Console.WriteLine ("no visible slider " + words [1]);
			} else {
				slider.value = Number (words [2]);
			}
			break;
		case "move":
			if (!target) {
				Console.WriteLine ("no object " + words [1]);
			} else {
				target.transform.position = new Vector3 (Number (words [2]), Number (words [3]), 0);
				Console.WriteLine (words [1] + " at " + target.transform.position);
			}
			break;
		case "wait":
			Engine.Run (Number (words [1]));
			return;
		case "show":
			Engine.Frame ();
			return;
		default:
			throw new ArgumentException ("unknown command " + words [0]);
		}
		Engine.Run (0.5f);
	}

	/// <summary>
	/// The scene, its active panels and buttons, the saved progress, and in GAME the keys, the
	/// energies and the finish.
	/// </summary>
	static List<string> State() {
		List<string> lines = new List<string> { "scene: " + Engine.SceneName };
		List<GameObject> shown = Engine.Objects.Where (g => g.activeInHierarchy).ToList ();
		lines.Add ("panels: " + string.Join (", ", shown.Where (g => g.name.StartsWith ("P_") && !g.GetComponent<Button> ()).Select (g => g.name)));
		lines.Add ("buttons: " + string.Join (", ", shown.Select (g => g.GetComponent<Button> ()).Where (b => b).Select (b => b.name + (b.enabled ? "" : " (disabled)"))));
		Base save = Base.instance;
		if (save) {
			IEnumerable<int> open = Enumerable.Range (1, save.levels.Length).Where (n => n == 1 || save.levels [n - 1]);
			lines.Add ("progress: current level " + (save.currentLevel + 1) + ", unlocked " + string.Join (" ", open)
				+ ", sound " + save.gSound.ToString ("0.00") + ", effect " + save.gEffect.ToString ("0.00"));
			lines.Add ("times: " + string.Join (", ", save.levelFinishTime.Select ((t, i) => (i + 1) + " " + Mathf.Floor (t / 60).ToString ("00") + " : " + Mathf.Floor (t % 60).ToString ("00"))));
		}
		Controller game = Controller.instance;
		if (game) {
			lines.Add ("game: keys " + game.isGKeyCount + ", energy R " + game.currentEnergy_R + " B " + game.currentEnergy_B + ", finished " + (game.isFinish ? "yes" : "no"));
		}
		return lines;
	}
}
