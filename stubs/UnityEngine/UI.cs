// A plain stand-in of the Unity engine's UI, not the engine: texts, images, buttons and sliders,
// with the events that a scene wires to them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public class UnityEvent {
		List<Action> calls = new List<Action>();
		public void AddListener(Action call) { calls.Add(call); }
		public void Invoke() { calls.ForEach(call => call()); }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Image : MonoBehaviour {
		public Color32 color = new Color32(255, 255, 255, 255);
	}

	public class Button : MonoBehaviour {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : MonoBehaviour {
		float current;
		public UnityEvent onValueChanged = new UnityEvent();
		public float value {
			get { return current; }
			set { if (current != value) { current = value; onValueChanged.Invoke(); } }
		}
	}
}
