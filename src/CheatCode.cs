/*
 * Lets testers skip a puzzle by typing a code. Each frame's typed characters go into a
 * 32-character buffer, and whenever the buffer's uppercased text ends with a code, the skip puzzle
 * message is broadcast.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CheatCode : MonoBehaviour {

	public bool isHO;
	public bool isSHO;
	public bool isPuzzle;
	public bool isSilhouette;
	
	// Size of buffer
	const int size = 32;
	
	// Keystroke buffer
	Queue<char> buffer;

	void OnEnable () {
		Messenger.AddListener("skip puzzle", NoCheat);	
	}
	
	void OnDisable () {
		Messenger.RemoveListener("skip puzzle", NoCheat);	
	}

	void Start () {
		buffer = new Queue<char>(size);
	}

	// Logger
	void KeyPress(char c) {
		// Cheat codes
		string[] keycodes = { "S", "SOLVE", "NORSATRO", "RALLANEX" };
		
		// Add character to queue
		buffer.Enqueue(c);
		
		// If queue has more than 'size', remove first element
		if (buffer.Count > size) {
			// Keeps only the last 32 keystrokes, which is far more than the longest code needs.
			buffer.Dequeue();
		}
		
		// Check the end of the buffer string for cheat codes
		string s = new string(buffer.ToArray()).ToUpper();
		
		// Cheat code found, activate cheat
		foreach (string key in keycodes) {
			if (s.EndsWith(key)) {
				DoTheCheat();
			}
		}
	}

	void Update () {
		// Iterate over each char from the input
		string keysPressed = Input.inputString;
		for (int i = 0; i < keysPressed.Length; i++) {
			char key = keysPressed[i];
			
			// Handle any character as long as it's not special
			if (key != '\b' && key != '\n' && key != '\r') {
				KeyPress(key);
			}
		}
	}

	void DoTheCheat () {
		Messenger.Broadcast("skip puzzle");

	}

	void NoCheat () {
	}

}
