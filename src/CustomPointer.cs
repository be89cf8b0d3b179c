/*
 * Draws the mouse cursor every frame as a software cursor, either a fixed texture or an animation
 * cycled once per second. Other scripts choose the look by broadcasting named Messenger events.
 * The handlers for those events only swap the current texture, frame array or hotspot, and Update
 * applies that state each frame. The static customCursorOn flag, read from the TAMCXML preference
 * in Start, decides whether the custom art is drawn at all. When it is off, the system cursor is
 * restored, except while the puzzle-notes texture is selected.
 */
using UnityEngine;

public class CustomPointer : MonoBehaviour {
	
	public Texture2D cursorDefaultTexture;
	public Texture2D cursorBackTexture;
	public Texture2D cursorForwardTexture;
	public Texture2D cursorPuzzleNotesTexture;
	public Texture2D cursorMultiplaTexture;
	public Texture2D[] cursorZoomTexture;
	public Texture2D[] cursorPuzzleTexture;
	public Texture2D[] cursorHand;
	public Texture2D[] cursorCustomAnim4;
	public Texture2D[] cursorCustomAnim5;
	public Texture2D[] cursorCustomAnim6;
	public Texture2D[] cursorCustomAnim7;
	public Texture2D[] cursorCustomAnim8;
	public Texture2D[] cursorCustomAnim9;
	public Texture2D[] cursorCustomAnim10;
	private Texture2D cursorTexture;
	public Texture2D[] cursorAnim;
	/// <summary>
	/// Zero means a still cursor taken from cursorTexture. Above zero, cursorAnim is cycled, and
	/// numberOfFrames sets how many slices each second is cut into.
	/// </summary>
	int numberOfFrames;
	private CursorMode cursorMode;
	public Vector2 hotSpot;
	/// <summary>
	/// Hotspot used only for animated cursors. Zoom shifts it 25 pixels from hotSpot and hand
	/// shifts it 20, puzzle resets it to hotSpot, and the custom anim handlers keep whatever the
	/// last of those set.
	/// </summary>
	public Vector2 hotSpotA;
	public static bool customCursorOn;
	public uint wsaCursorID;
	
	void OnEnable() {
		// ForceSoftware makes Unity draw the cursor itself instead of using the hardware cursor.
		// hotSpot is also reset to the corner here, replacing any value set in the Inspector.
		cursorMode = CursorMode.ForceSoftware;
		hotSpot = new Vector2(0, 0);
		numberOfFrames = 0;
		cursorTexture = cursorDefaultTexture;

		Messenger.AddListener("cursor default", OnCursorDefault);
		Messenger.AddListener("cursor back", OnCursorBack);
		Messenger.AddListener("cursor forward", OnCursorForward);
		Messenger.AddListener("cursor zoom", OnCursorZZone);
		Messenger.AddListener("cursor puzzle", OnCursorPuzzle);
		Messenger.AddListener("cursor puzzle notes", OnCursorPuzzleNotes);
		Messenger.AddListener("cursor hand", OnCursorAnim3);
		Messenger.AddListener("cursor custom anim 4", OnCursorAnim4);
		Messenger.AddListener("cursor custom anim 5", OnCursorAnim5);
		Messenger.AddListener("cursor custom anim 6", OnCursorAnim6);
		Messenger.AddListener("cursor custom anim 7", OnCursorAnim7);
		Messenger.AddListener("cursor custom anim 8", OnCursorAnim8);
		Messenger.AddListener("cursor custom anim 9", OnCursorAnim9);
		Messenger.AddListener("cursor custom anim 10", OnCursorAnim10);
	}
	
	/// <summary>
	/// Every listener added in OnEnable is removed here, so a disabled or destroyed pointer is not
	/// called by later broadcasts.
	/// </summary>
	void OnDisable() {
		Messenger.RemoveListener("cursor default", OnCursorDefault);
		Messenger.RemoveListener("cursor back", OnCursorBack);
		Messenger.RemoveListener("cursor forward", OnCursorForward);
		Messenger.RemoveListener("cursor zoom", OnCursorZZone);
		Messenger.RemoveListener("cursor puzzle", OnCursorPuzzle);
		Messenger.RemoveListener("cursor puzzle notes", OnCursorPuzzleNotes);
		Messenger.RemoveListener("cursor hand", OnCursorAnim3);
		Messenger.RemoveListener("cursor custom anim 4", OnCursorAnim4);
		Messenger.RemoveListener("cursor custom anim 5", OnCursorAnim5);
		Messenger.RemoveListener("cursor custom anim 6", OnCursorAnim6);
		Messenger.RemoveListener("cursor custom anim 7", OnCursorAnim7);
		Messenger.RemoveListener("cursor custom anim 8", OnCursorAnim8);
		Messenger.RemoveListener("cursor custom anim 9", OnCursorAnim9);
		Messenger.RemoveListener("cursor custom anim 10", OnCursorAnim10);
	}
	
	void Start() {
		// The edition folder must exist before InitPPXML runs. A missing CustomCursor key is
		// stored as "true", so the custom cursor is on by default.
		if (!System.IO.Directory.Exists(TAMCXML.GetEditionPath ())) { System.IO.Directory.CreateDirectory(TAMCXML.GetEditionPath ()); }
		TAMCXML.InitPPXML();
		if(!TAMCXML.HasKey("CustomCursor")) { 
			TAMCXML.SetPrefs("CustomCursor", "true"); 
		}
		// Convert.ToBoolean throws a FormatException if the stored text is not a boolean string.
		customCursorOn = System.Convert.ToBoolean(TAMCXML.GetPrefs("CustomCursor"));
	}
	
	void SetCustomCursor() {
		if (numberOfFrames > 0) {
			// The fractional part of Time.time, times 100, is divided by 100f / numberOfFrames,
			// so the index never passes numberOfFrames. With 5 textures, numberOfFrames is 4 and
			// the divisor is 25; at 12.6 s the index is 60 / 25 = 2.4, so frame 2 is shown. Over
			// each second, indices 0 to 3 each last a quarter second.
			int index = (int)(((Time.time - (float)System.Math.Floor (Time.time)) * 100) / (100f / numberOfFrames));
			Cursor.SetCursor(cursorAnim[index], hotSpotA, cursorMode);
		}
		else {
			Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
		}
	}
	
	void Update() {
		// Runs every frame, so SetCursor is applied again continually. Any state not covered by
		// the two branches falls back to the system cursor through a null texture.
		if (customCursorOn) {
			SetCustomCursor();			
		}
		else if (!customCursorOn && cursorTexture == cursorPuzzleNotesTexture) {
			SetCustomCursor();			
		}
		else {
			Cursor.SetCursor(null, new Vector2(0, 0), cursorMode);
		}
	}

	void OnCursorZZone() {
		cursorAnim = new Texture2D[20];
		// One less than the array length is stored, and SetCustomCursor uses it in the frame
		// formula.
		numberOfFrames = cursorZoomTexture.Length - 1;
		hotSpotA = new Vector2(hotSpot.x + 25, hotSpot.y + 25);
		cursorAnim = cursorZoomTexture;
	}

	void OnCursorPuzzle() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorPuzzleTexture.Length - 1;
		hotSpotA = hotSpot;
		cursorAnim = cursorPuzzleTexture;
	}
	void OnCursorAnim3() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorHand.Length - 1;
		hotSpotA = new Vector2(hotSpot.x + 20, hotSpot.y + 20);
		cursorAnim = cursorHand;
	}
	void OnCursorAnim4() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorCustomAnim4.Length - 1;
		cursorAnim = cursorCustomAnim4;
	}
	void OnCursorAnim5() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorCustomAnim5.Length - 1;
		cursorAnim = cursorCustomAnim5;
	}
	void OnCursorAnim6() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorCustomAnim6.Length - 1;
		cursorAnim = cursorCustomAnim6;
	}
	void OnCursorAnim7() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorCustomAnim7.Length - 1;
		cursorAnim = cursorCustomAnim7;
	}
	void OnCursorAnim8() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorCustomAnim8.Length - 1;
		cursorAnim = cursorCustomAnim8;
	}
	void OnCursorAnim9() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorCustomAnim9.Length - 1;
		cursorAnim = cursorCustomAnim9;
	}
	void OnCursorAnim10() {
		cursorAnim = new Texture2D[20];
		numberOfFrames = cursorCustomAnim10.Length - 1;
		cursorAnim = cursorCustomAnim10;
	}
	void OnCursorDefault() {
		// Setting numberOfFrames to zero is what switches SetCustomCursor from the animation back
		// to the single texture.
		numberOfFrames = 0;
		cursorTexture = cursorDefaultTexture;
	}
	void OnCursorBack() {
		numberOfFrames = 0;
		cursorTexture = cursorBackTexture;
	}
	
	void OnCursorForward() {
		numberOfFrames = 0;
		cursorTexture = cursorForwardTexture;
	}	
	
	void OnCursorPuzzleNotes(){
		numberOfFrames = 0;
		cursorTexture = cursorPuzzleNotesTexture;
	}
}
