// Stand-in for the Unity engine, not Unity's own code: time, input, scenes, the application, and
// audio, animation and rendering components that keep their state with no device behind them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Time {
		/// <summary>
		/// Scaled time since the player started.
		/// </summary>
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		internal static KeyCode down;

		/// <summary>
		/// True during the frame after the host pressed the key.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && down == key; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }

		/// <summary>
		/// There is nothing to draw on.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application {
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");

		/// <summary>
		/// The host may point it elsewhere; the folder is made when it is read.
		/// </summary>
		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		/// <summary>
		/// There is no browser: the address is printed.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }

		public static void Quit() { Engine.QuitRequested = true; }
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	/// <summary>
	/// There is no sound device: it keeps the clip, the volume and whether it plays.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public struct AnimatorStateInfo {
		internal string state;

		public bool IsName(string name) { return state == name; }
	}

	/// <summary>
	/// There is no animation to play: it keeps the state played last and the bool parameters.
	/// </summary>
	public class Animator : Behaviour {
		string state;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public float speed = 1f;

		public void Play(string stateName) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		internal override void Copied() { bools = new Dictionary<string, bool>(bools); }
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>
		/// Loads at the end of the frame; a name that the host did not register is an error.
		/// </summary>
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
	}
}
