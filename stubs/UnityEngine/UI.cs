// Stand-in for Unity's uGUI widgets (UnityEngine.UI), their events (UnityEngine.Events) and video
// player (UnityEngine.Video): the state the game's scripts set and read. A slider's or toggle's
// onValueChanged holds the calls a prefab saves with it and the listeners a scene adds.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events {
	// A call saved with a scene or prefab: the method named here, sent to the target object.
	[Serializable]
	public class PersistentCall {
		public GameObject m_Target;
		public string m_MethodName;
	}

	[Serializable]
	public class UnityEvent<T> {
		public PersistentCall[] m_PersistentCalls = new PersistentCall[0];
		[NonSerialized] Action<T> listeners;
		public void AddListener(Action<T> call) { listeners += call; }
		public void Invoke(T value) {
			foreach (var call in m_PersistentCalls) call.m_Target.SendMessage(call.m_MethodName);
			if (listeners != null) listeners(value);
		}
	}
}

namespace UnityEngine.UI {
	public class Selectable : Behaviour {
		public bool interactable = true, selected;
		public virtual void Select() { selected = true; }
	}
	public class Button : Selectable { }
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; }
	public class InputField : Selectable {
		public enum CharacterValidation { None, Alphanumeric }
		public CharacterValidation characterValidation;
		public string text = "";
	}
	public class Slider : Selectable {
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		float current;
		public float value {
			get { return current; }
			set { if (value == current) return; current = value; onValueChanged.Invoke(value); }
		}
	}
	public class Toggle : Selectable {
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool on;
		public bool isOn {
			get { return on; }
			set { if (value == on) return; on = value; onValueChanged.Invoke(value); }
		}
	}
}

namespace UnityEngine.Video {
	// A blank clip: a playing video reaches its end on the next frame.
	public class VideoPlayer : Behaviour {
		public delegate void EventHandler(VideoPlayer source);
		public event EventHandler loopPointReached;
		public string url;
		public bool playOnAwake = true, isPlaying;
		int playedAt;
		void Start() { if (playOnAwake) Play(); }
		public void Play() { isPlaying = true; playedAt = Host.frameCount; }
		void Update() {
			if (!isPlaying || Host.frameCount <= playedAt) return;
			isPlaying = false;
			if (loopPointReached != null) loopPointReached(this);
		}
	}
}
