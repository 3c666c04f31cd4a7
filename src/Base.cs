/*
 * Keeps the game's settings and progress in one static instance and persists them with
 * BinaryFormatter to GameData.dat under Application.persistentDataPath. Awake loads the file. When
 * no file can be read, or its first-run flag is set, Awake seeds defaults and writes them;
 * otherwise it copies every saved value into the public fields. Other scripts change those fields
 * directly and then call Save, which copies them into the GameData object before writing. Load
 * limits deserialization to a few types through GameDataBinder.
 */
using UnityEngine;
using System.IO;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class Base : MonoBehaviour {

	public static Base instance;
	private GameData data;

	public bool isGameStartedFirstTime;
	public bool[] levels;
	public int currentLevel;
	public bool finishLvl;
	public bool lvlTuts;
	public float gSound;
	public float gEffect;

	public int rate;

	public float[] levelFinishTime;

	public System.DateTime adsTime;

	void Awake (){
		MakeSingleton ();
		InitializeGameVariables ();
	}

	void MakeSingleton() {
		if (instance == null) {
			instance = this;
		}
	}

	void InitializeGameVariables() {

		Load ();

		// Load swallows all errors, so a missing or unreadable file leaves data null and is
		// treated as a first launch.
		if (data == null) {
			isGameStartedFirstTime = true;
		} else {
			isGameStartedFirstTime = data.GetIsGameStartedFirstTime ();
		}

		if (isGameStartedFirstTime) {

			// This is cleared before the save below, so later launches read false and take the
			// loading branch.
			isGameStartedFirstTime = false;
			finishLvl = false;
			lvlTuts = false;
			gSound = 0.5f;
			gEffect = 0.5f;
			rate = 1;

			// A new array is all false. The level menu reads indices 1 to 19 and disables each
			// button whose flag is false.
			levels = new bool[20];
			for (int i = 1; i < levels.Length; i++) {
				levels [i] = false;
			}

			levelFinishTime = new float[20];
			for (int i = 0; i < levelFinishTime.Length; i++) {
				levelFinishTime [i] = 0f;
			}

			// adsTime has never been assigned here, so the default DateTime is saved and the first
			// ShowAds minute check passes.
			data = new GameData ();
			data.SetIsGameStartedFirstTime (isGameStartedFirstTime);
			data.SetLevels (levels);
			data.SetCurrentLevel (currentLevel);
			data.SetFinishLvl (finishLvl);
			data.SetLvlTuts (lvlTuts);
			data.SetGameSound (gSound);
			data.SetGameEffect (gEffect);
			data.SetAdsTime (adsTime);
			data.SetRate (rate);
			data.SetLevelFinishTime (levelFinishTime);
			Save ();

		} else {

			Load ();
			isGameStartedFirstTime = data.GetIsGameStartedFirstTime ();
			levels = data.GetLevels ();
			currentLevel = data.GetCurrentLevel ();
			finishLvl = data.GetFinishLvl ();
			lvlTuts = data.GetLvlTuts ();
			gSound = data.GetGameSound ();
			gEffect = data.GetGameEffect ();
			adsTime = data.GetAdsTime ();
			rate = data.GetRate ();
			levelFinishTime = data.GetLevelFinishTime ();
		}
	}

	public void Save() {

		FileStream file = null;

		try {
			BinaryFormatter bf = new BinaryFormatter ();
			file = File.Create (Application.persistentDataPath + "/GameData.dat");

			// Both branches of InitializeGameVariables leave data set, so after Awake the fields
			// are always copied and written.
			if (data != null) {
				data.SetLevels (levels);
				data.SetIsGameStartedFirstTime (isGameStartedFirstTime);
				data.SetCurrentLevel (currentLevel);
				data.SetFinishLvl (finishLvl);
				data.SetLvlTuts (lvlTuts);
				data.SetGameSound (gSound);
				data.SetGameEffect (gEffect);
				data.SetAdsTime (adsTime);
				data.SetRate (rate);
				data.SetLevelFinishTime (levelFinishTime);
				bf.Serialize (file, data);
			}
		} catch (Exception e) {
			Debug.Log (e);
		} finally {
			if (file != null) {
				file.Close ();
			}
		}
	}

	public void Load() {

		FileStream file = null;

		try {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new GameDataBinder ();
			// FileMode.Open throws when the file is absent. That error, and any deserialize or
			// binder error, is silently ignored and leaves data as it was.
			file = File.Open (Application.persistentDataPath + "/GameData.dat", FileMode.Open);
			data = (GameData)bf.Deserialize (file);
		} catch (Exception) {
		} finally {
			if (file != null) {
				file.Close ();
			}
		}
	}
}

/// <summary>
/// Maps each type name in the stream to an entry of allowedTypes by full name, ignoring the
/// assembly name. Any other name throws SerializationException, which Load swallows.
/// </summary>
sealed class GameDataBinder : SerializationBinder {
	static readonly Type[] allowedTypes = {
		typeof(GameData),
		typeof(bool[]),
		typeof(float[]),
		typeof(System.DateTime)
	};

	public override Type BindToType(string assemblyName, string typeName) {
		foreach (Type allowed in allowedTypes) {
			if (allowed.FullName == typeName) {
				return allowed;
			}
		}
		throw new SerializationException ("Unexpected type in save data: " + typeName);
	}
}

/// <summary>
/// BinaryFormatter stores these private fields by name, so renaming or retyping one changes how
/// existing save files map onto the class. The array setters and getters pass the same array
/// object, not a copy.
/// </summary>
[Serializable]
class GameData {
	bool isGameStartedFirstTime;

	bool[] levels;
	int currentLevel;
	bool finishLvl;
	bool lvlTuts;
	float gSound;
	float gEffect;
	int rate;

	float[] levelFinishTime;

	System.DateTime adsTime;

	public void SetIsGameStartedFirstTime(bool isGameStartedFirstTime) {
		this.isGameStartedFirstTime = isGameStartedFirstTime;
	}

	public bool GetIsGameStartedFirstTime() {
		return isGameStartedFirstTime;
	}

	public void SetLevels(bool[] levels) {
		this.levels = levels;
	}

	public bool[] GetLevels() {
		return levels;
	}

	public void SetCurrentLevel(int cLevel) {
		currentLevel = cLevel;
	}

	public int GetCurrentLevel() {
		return currentLevel;
	}

	public void SetFinishLvl(bool finishLvlValue) {
		finishLvl = finishLvlValue;
	}

	public bool GetFinishLvl() {
		return finishLvl;
	}

	public void SetGameSound(float gSoundValue) {
		gSound = gSoundValue;
	}

	public float GetGameSound() {
		return gSound;
	}

	public void SetGameEffect(float gEffectValue) {
		gEffect = gEffectValue;
	}

	public float GetGameEffect() {
		return gEffect;
	}

	public void SetAdsTime(System.DateTime valueAds) {
		adsTime = valueAds;
	}

	public System.DateTime GetAdsTime() {
		return adsTime;
	}

	public void SetRate(int rateValue) {
		rate = rateValue;
	}

	public int GetRate() {
		return rate;
	}

	public void SetLevelFinishTime(float[] levelFinishTimeValue) {
		levelFinishTime = levelFinishTimeValue;
	}

	public float[] GetLevelFinishTime() {
		return levelFinishTime;
	}

	public void SetLvlTuts(bool lvlTutsValue) {
		lvlTuts = lvlTutsValue;
	}

	public bool GetLvlTuts() {
		return lvlTuts;
	}
}
