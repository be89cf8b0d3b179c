// Stand-in for the 2D Toolkit sprite library (tk2d, written from its callers): sprites that hold
// a collection and a sprite name, text meshes, sprite animators whose blank clips end on the next
// frame, and UI items whose OnClick the host raises when their collider is clicked, and which then
// send the method a prefab names to its target object.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object { }

public class tk2dSpriteDefinition { public string name; }

public class tk2dBaseSprite : MonoBehaviour {
	public tk2dSpriteCollectionData Collection;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;
	public string spriteName = "";
	public tk2dSpriteDefinition CurrentSprite { get { return new tk2dSpriteDefinition { name = spriteName }; } }
	public bool SetSprite(string name) { spriteName = name; return true; }
	public bool SetSprite(tk2dSpriteCollectionData collection, string name) { Collection = collection; return SetSprite(name); }
}

public class tk2dSprite : tk2dBaseSprite { }
public class tk2dTiledSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public void Commit() { }
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string playing = "";
	public int frame;
	int playedAt = -1;
	public bool IsPlaying(string clip) { return playing == clip && Host.frameCount == playedAt; }
	public void Play() { Play(playing); }
	public void Play(string clip) { playing = clip; playedAt = Host.frameCount; }
	public void SetFrame(int index) { frame = index; }
	public void Stop() { playedAt = -1; }
	public void StopAndResetFrame() { Stop(); frame = 0; }
}

public class tk2dUIItem : MonoBehaviour {
	public event Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	internal void Click() {
		if (OnClick != null) OnClick();
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "") sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}
