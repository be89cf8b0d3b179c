// Stand-in for Unity's uGUI widgets (UnityEngine.UI) and video player (UnityEngine.Video): the
// state the game's scripts set and read. A scene wires a slider's or toggle's onValueChanged.
using System;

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
		public Action<float> onValueChanged;
		float current;
		public float value {
			get { return current; }
			set { if (value == current) return; current = value; if (onValueChanged != null) onValueChanged(value); }
		}
	}
	public class Toggle : Selectable {
		public Action<bool> onValueChanged;
		bool on;
		public bool isOn {
			get { return on; }
			set { if (value == on) return; on = value; if (onValueChanged != null) onValueChanged(value); }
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
