using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh player for each test, with its save folder in a temporary directory.
/// </summary>
public abstract class Play : IDisposable {
	protected readonly string data = Directory.CreateTempSubdirectory ().FullName;

	protected Play() {
		Engine.Reset ();
		Application.persistentDataPath = data;
		Scenes.Register ();
	}

	public void Dispose() {
		Engine.Reset ();
		Directory.Delete (data, true);
	}

	/// <summary>
	/// Loads a scene of the example, or one that build makes, and runs its first frame.
	/// </summary>
	protected static void Load(string name, Action build = null) {
		if (build != null) {
			Engine.RegisterScene (name, build);
		}
		SceneManager.LoadScene (name);
		Engine.Frame ();
		Engine.Frame ();
	}

	protected static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.position = new Vector3 (x, y, 0);
		return g;
	}

	/// <summary>
	/// An object with a box collider, a trigger unless solid.
	/// </summary>
	protected static GameObject Box(string name, float x, float y = 0, string tag = "Untagged", bool solid = false) {
		GameObject g = Obj (name, x, y, tag);
		g.AddComponent<BoxCollider2D> ().isTrigger = !solid;
		return g;
	}

	protected static void Move(string name, float x, float y = 0) {
		Engine.Find (name).transform.position = new Vector3 (x, y, 0);
		Engine.Run (0.5f);
	}

	protected static string Printed(Action act) {
		TextWriter output = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			act ();
		} finally {
			Console.SetOut (output);
		}
		return printed.ToString ();
	}

	protected static void Click(string name) {
		Assert.True (Engine.Click (Engine.Find (name).GetComponent<UnityEngine.UI.Button> ()), name);
		Engine.Run (0.5f);
	}
}
