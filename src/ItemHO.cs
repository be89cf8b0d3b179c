/*
 * Collects a hidden object on click. HOManager is told the object's name, the sprite is swapped to
 * its "_full" variant, a particle is spawned, a found-sound message is broadcast, and a
 * punch-scale ends in DestroyHObject. While this runs, a temporary object tagged "arc" blocks
 * clicks on this and other items.
 */
using UnityEngine;
using System.Collections;

public class ItemHO : MonoBehaviour {

    public string iconSprite;
    public string hoName;
    public bool clickedItem;

    void Start () {
        iconSprite = gameObject.GetComponent<tk2dBaseSprite>().CurrentSprite.name + "_full";
        clickedItem = false;
    }

    void OnMouseDown () {
        // Clicks count only once HOManager.blockTimer has passed, and clickedItem stops a second
        // click on the same object.
        if(Time.time > HOManager.blockTimer) {
            if(!clickedItem) {
                if(GameObject.FindGameObjectWithTag("arc")==null) {
                    clickedItem = true;
                    GameObject.Find("HOManager").GetComponent<HOManager>().UpdateItem(gameObject.name);
                    ClearHOItem();
                    if(Application.loadedLevelName=="drivein_trashcan_ho" && GameObject.Find("tutorial")) {
                        Destroy(GameObject.Find("tutorial"));
                    }
                }
            }
        }
    }

    void ClearHOItem() {
        this.gameObject.GetComponent<Collider>().enabled = false;

        // Named "arc" plus hoName so DestroyHObject can find and remove it once the punch
        // finishes.
        GameObject tempItemArcParent = new GameObject();
        tempItemArcParent.name = "arc" + hoName; //javljace false kolizije dok je parent za njih tu
        tempItemArcParent.gameObject.tag="arc";//mi se ponasamo kao da je parent pomeren
        
        iTween.PunchScale(gameObject, iTween.Hash("name","smanjivanje", "amount", new Vector3(0.5f,0.5f,0),"time", 1, "oncomplete","DestroyHObject"));

        gameObject.GetComponent<tk2dSprite>().SetSprite(iconSprite);//mrda ga samo za vizuelni efekat
        GameObject ho_particle = Instantiate(Resources.Load("found_ho_item_particle")) as GameObject;
        ho_particle.gameObject.name="found_ho_item_particle";
        ho_particle.transform.position = gameObject.transform.position;
        Messenger.Broadcast("ho item found sfx");
    }

    void DestroyHObject() {
        this.gameObject.GetComponent<SpriteMan>().HideTween(1f,0f);
        // The object is destroyed 2 s later, after the 1 s HideTween call.
        Destroy(gameObject, 2);
        clickedItem = false;
        Destroy(GameObject.Find("arc" + hoName));
    }

    IEnumerator Pause (float _timeInterval,string afterPauseMethod) {
        StartCoroutine(afterPauseMethod);
        yield return new WaitForSeconds(_timeInterval);
    }
}
