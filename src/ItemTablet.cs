/*
 * Handles a tablet log pickup in the scene: a click sends its itemTabletID to the tablet, plays a
 * scale pop, fades the pickup and destroys it after 1 s. Once the tablet reports that log as held,
 * the pickup is hidden and made unclickable; this is checked at Start and again on each level
 * load.
 */
using UnityEngine;

public class ItemTablet : MonoBehaviour {

    public string filepath;
    public string playerName;
    public int itemTabletID;
    
    void Start () {
        CheckLogExistence();
    }

    void OnMouseDown () {
        // The pickup and its hand cursor work only until the chapter7_started action is recorded.
        if(!TAMCXML.CheckAction("chapter7_started")) {
            this.gameObject.GetComponent<Collider>().enabled=false;
            Messenger<int>.Broadcast("tablet set log",itemTabletID);
            iTween.ScaleTo(gameObject, iTween.Hash("name","itemTabletScaleUp", "x",1.5f, "y",1.5f, "z",1, "time",1, "easeType", "easeOutBack"));
            iTween.ScaleTo(gameObject, iTween.Hash("name","itemTabletScaleDown", "x",0.55f, "y",0.55f, "z",1, "time",1, "easeType", "linear","delay",1));
            
            OnFinishedTabletItem(); 
        }
    }

    void OnMouseOver() {
        if(!TAMCXML.CheckAction("chapter7_started") && GameManager.playerDifficulty < 2) { 
            Messenger.Broadcast("cursor hand");    
        }
    }
    void OnMouseExit() {
        if(!TAMCXML.CheckAction("chapter7_started") && GameManager.playerDifficulty < 2) {
            Messenger.Broadcast("cursor default");
        }
    }
    void OnFinishedTabletItem() {
        this.gameObject.GetComponent<tk2DTweenAlpha>().TweenAlphaStart();
        Messenger.Broadcast("tablet display glow");
        Destroy(this.gameObject,1f);
    }

    void OnLevelWasLoaded() {
        CheckLogExistence();
    }

    void CheckLogExistence() {
        // Without an object named "tablet" the check is skipped and the pickup stays visible.
        if(GameObject.Find("tablet")!=null && GameObject.Find("tablet").GetComponent<TabletManager>().CheckTabletLog(itemTabletID)) {
            this.gameObject.GetComponent<Renderer>().enabled = false;
            this.gameObject.GetComponent<Collider>().enabled = false;
        }
    }

}
