/*
 * Checks the save file and the GAME scene through the Base and Controller singletons. Scenes are
 * loaded one after another, so what one scene saves is read by the next. NotGameData is written in
 * place of the save to act as a file of the wrong type. The key, finish and energy tests move the
 * players with Move and rely on the trigger enters of Physics2D.Step. The last test runs the
 * example program from console input.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// A serializable type that is not the game's data; its currentLevel of 7 would show up if the file
/// were read as a save, which the test rules out.
/// </summary>
[Serializable]
public class NotGameData {
	public int currentLevel = 7;
}

/// <summary>
/// The save file, and the GAME scene's keys, finish and energy through Controller.
/// </summary>
public class GameTests : Play {

	[Fact]
	public void SaveFileWritesDefaultsThenReadsWhatWasSaved() {
		// Loading START writes the file with defaults when none exists; sound 0.5 and no level
		// unlocked are those defaults.
		Load ("START");
		Assert.True (File.Exists (data + "/GameData.dat"));
		Assert.Equal (0.5f, Base.instance.gSound);
		Assert.All (Base.instance.levels, Assert.False);
		// Level indexes start at 0: currentLevel 4, levels[3] and levelFinishTime[2] are stored as
		// they are and read back after a scene change.
		Base.instance.currentLevel = 4;
		Base.instance.levels [3] = true;
		Base.instance.levelFinishTime [2] = 61.5f;
		Base.instance.Save ();

		Load ("LEVEL");
		Assert.False (Base.instance.isGameStartedFirstTime);
		Assert.Equal (4, Base.instance.currentLevel);
		Assert.True (Base.instance.levels [3]);
		Assert.Equal (61.5f, Base.instance.levelFinishTime [2]);
	}

	[Fact]
	public void SaveFileOfAnotherTypeIsTakenAsAFirstLaunch() {
		// BinaryFormatter writes a valid stream of another type, so the load must treat it like no
		// save: level 0, twenty level flags and effect volume 0.5.
		using (FileStream file = File.Create (data + "/GameData.dat")) {
			new BinaryFormatter ().Serialize (file, new NotGameData ());
		}
		Load ("START");
		Assert.Equal (0, Base.instance.currentLevel);
		Assert.Equal (20, Base.instance.levels.Length);
		Load ("LEVEL");
		Assert.Equal (0.5f, Base.instance.gEffect);
	}

	[Fact]
	public void ThreeKeysOpenTheDoorAndFewerShowTheNotice() {
		Load ("GAME");
		GameObject notice = Engine.Find ("P_Notice");
		// Reaching x 16 with no keys shows the notice, which hides again within two seconds.
		Move ("R_Player", 16);
		Assert.True (notice.activeSelf);
		Engine.Run (2f);
		Assert.False (notice.activeSelf);

		// Three moves pick up the three keys; the door's collider becomes a trigger and the green
		// lamp replaces the red one.
		Move ("R_Player", 4);
		Move ("R_Player", 8);
		Move ("R_Player", 12);
		Assert.Equal (3, Controller.instance.isGKeyCount);
		Assert.Null (Engine.Find ("GKey1"));
		Assert.True (Engine.Find ("KeyDoor").GetComponent<BoxCollider2D> ().isTrigger);
		Assert.True (Engine.Find ("LampGreen").activeSelf);
		Assert.False (Engine.Find ("LampRed").activeSelf);
	}

	[Fact]
	public void FinishUnlocksTheNextLevelAndSaves() {
		Load ("GAME");
		// Running one second first gives the finish time a known value, checked as 0.9 to 1.1
		// after the reload.
		Engine.Run (1f);
		Move ("R_Player", 20);
		Assert.True (Engine.Find ("P_Finish").activeSelf);
		Assert.False (Engine.Find ("Main Camera").GetComponent<AudioSource> ().isPlaying);

		// Finishing the first level, index 0, unlocks levels[1], moves currentLevel to 1 and
		// leaves lvlTuts set.
		Load ("LEVEL");
		Assert.True (Base.instance.levels [1]);
		Assert.Equal (1, Base.instance.currentLevel);
		Assert.False (Base.instance.finishLvl);
		Assert.True (Base.instance.lvlTuts);
		Assert.InRange (Base.instance.levelFinishTime [0], 0.9f, 1.1f);
	}

	[Fact]
	public void FinishOnTheLastLevelKeepsIt() {
		Load ("START");
		// Index 19 is the twentieth level, whose clone is Level20(Clone); finishing it keeps the
		// index at 19 and sets finishLvl instead of unlocking a level beyond it.
		Base.instance.currentLevel = 19;
		Base.instance.Save ();
		Load ("GAME");
		Assert.NotNull (Engine.Find ("Level20(Clone)"));
		Move ("R_Player", 20);

		Assert.Equal (19, Base.instance.currentLevel);
		Assert.True (Base.instance.finishLvl);
		Assert.True (Base.instance.levels [19] == false && Base.instance.lvlTuts);
	}

	[Fact]
	public void EnergyPickupRefillsOnlyBelowAHundred() {
		Load ("ENERGY", () => {
			Obj ("Base").AddComponent<Base> ();
			Obj ("Controller").AddComponent<Controller> ();
			Box ("R_Player", 0, 0, "R_Player");
			GameObject pickup = Box ("Energy", 5, 0, "GREngery");
			pickup.AddComponent<AudioSource> ();
			pickup.AddComponent<Obs_13> ()._InstExp = Obj ("Exp");
		});
		// The first touch comes while energy is not below a hundred, so the pickup stays.
		Move ("R_Player", 5);
		Assert.NotNull (Engine.Find ("Energy"));

		Controller.instance.currentEnergy_R = 40;
		// Leaving and coming back makes a new trigger enter; at 40 the pickup refills energy to
		// 100 and removes itself.
		Move ("R_Player", 0);
		Move ("R_Player", 5);
		Assert.Equal (100, Controller.instance.currentEnergy_R);
		Assert.Null (Engine.Find ("Energy"));
	}

	[Fact]
	public void ExampleGoesFromStartThroughAFinishToTheLevelMenu() {
		// Each line is a host command read by Program.Main. Finishing level 1 shows the finish
		// panel, and the level menu then prints current level 2, levels 1 and 2 unlocked, and
		// LBtn3 disabled. Printed levels are the indexes plus one.
		Console.SetIn (new StringReader ("click LMenu\nclick LBtn1\nmove R_Player 20 0\nclick FinishNext\nclick OpenPausePanel\nclick TurnLevelMenu\n"));
		string text = Printed (Program.Main);
		Assert.Contains ("--- scene LEVEL ---", text);
		Assert.Contains ("panels: P_Finish", text);
		Assert.Contains ("current level 2, unlocked 1 2", text);
		Assert.Contains ("LBtn1, LBtn2, LBtn3 (disabled)", text);
	}
}
