// Stand-in for the Unity engine, not Unity's own code: UI events, the UI components the scripts use,
// and the event system's selected object.
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	/// <summary>
	/// The host's Engine.Click presses it, only while it is enabled and its object active.
	/// </summary>
	public class Button : MonoBehaviour {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : MonoBehaviour {
		float current;

		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		/// <summary>
		/// From 0 to 1; a change fires onValueChanged.
		/// </summary>
		public float value {
			get { return current; }
			set {
				float v = Mathf.Clamp(value, 0f, 1f);
				if (v != current) {
					current = v;
					onValueChanged.Invoke(v);
				}
			}
		}
	}

	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Image : MonoBehaviour { }
}

namespace UnityEngine.EventSystems {

	public class EventSystem {
		public static EventSystem current { get; } = new EventSystem();

		public GameObject currentSelectedGameObject { get; internal set; }
	}
}
