/*
 * Moves one pickable item from the scene into the inventory bar and from there onto hotspots. A
 * click on a world item wraps it in an arc-tagged parent, claims the lowest free slot in
 * InventoryManager.slotContent, and tweens the parent to that slot while the item bobs inside it.
 * ParentItem then turns it into an inventory icon. A first click on an inventory item detaches it
 * so Update makes it follow the cursor, and a second click drops it and raycasts for a hotspot.
 * HUD timing is shared through the HUD component's whenHudGoingDown and canMove fields.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Item : MonoBehaviour
{
    public string iconSprite; //name of 2d sprite graphic used for this item (wordclock,keycard,matchbox)
    /// <summary>
    /// World point under the cursor, read through GUICamera each frame while a drag is in progress.
    /// </summary>
    public Vector3 draggedPosition;
    public State itemState;
    /// <summary>
    /// Refilled from every object tagged "Slot" each time OnHudPlaceItem or ItemPositionOnHud
    /// searches for a slot.
    /// </summary>
    public GameObject[] slots;

    public enum State{ World, Inventory }

    private Transform slotPos;
    private Ray ray;
    /// <summary>
    /// Filled by the raycast in CheckHotspot; the name of its collider is what gets paired with
    /// this item.
    /// </summary>
    private RaycastHit hit;
    private int tempSlotNum;
    public string itemActionName;
    /// <summary>
    /// Set by a world pickup and cleared by OnMouseUp; while it is set, a click on an inventory
    /// item can neither start nor end a drag.
    /// </summary>
    public bool pickPressed;
    /// <summary>
    /// True between the first click on an inventory item and the drop click; Update moves the item
    /// only while it is set.
    /// </summary>
    public bool dragInProgress;
    public bool itemDragged;
    /// <summary>
    /// Slot number the item was lifted out of, read from its parent Slot at drag start and passed
    /// to SortSlot.
    /// </summary>
    public int currentSlotNumber;

    /// <summary>
    /// Height of the bob the item makes inside its arc parent; the up and down tweens cancel, so
    /// the item ends level with the parent.
    /// </summary>
    private float lobHeight;
    public string tooltip;
    public float lobTime;
    /// <summary>
    /// Slot chosen by OnHudPlaceItem, kept only until ParentItem parents the item to it and clears
    /// it.
    /// </summary>
    public GameObject tchkSlot;
    /// <summary>
    /// Stops a second pickup from starting while the first arc is still flying; cleared in
    /// ParentItem.
    /// </summary>
    public bool itemInAir;
    public bool itemInSort;

    /// <summary>
    /// Name of a parent whose name starts with "zzone_", captured at Start because by click time
    /// the item may sit under its arc parent; empty otherwise.
    /// </summary>
    public string ItemOnZoomZone;

    void Awake() {
        // Awake runs before Start and overwrites any value set in the inspector, so the arc always
        // takes 1.3 s, split into two 0.65 s bob halves.
        this.lobHeight = 1f;
        this.lobTime = 1.3f;
    }

    void OnEnable() {
        // Removal in OnDisable works with a fresh Callback because delegates compare equal by
        // target and method; every subscription here needs a matching removal.
        Messenger.AddListener("car keys show", new Callback( this.OnShowCarKeys )); 
        IT_Gesture.onMultiTapE += this.OnMultiTap;

        IT_Gesture.onDraggingStartE += this.OnDraggingStart;
        IT_Gesture.onDraggingE += this.OnDragging;
        IT_Gesture.onDraggingEndE += this.OnDraggingEnd;
    }

    void OnDisable() {
        Messenger.RemoveListener("car keys show", new Callback( this.OnShowCarKeys )); 
        IT_Gesture.onMultiTapE -= this.OnMultiTap;

        IT_Gesture.onDraggingStartE -= this.OnDraggingStart;
        IT_Gesture.onDraggingE -= this.OnDragging;
        IT_Gesture.onDraggingEndE -= this.OnDraggingEnd;
    }

    void OnDrawGizmos(){
        Gizmos.color = new Color(0.0f, 0.2f, 0.8f, 0.3f);
        // Needs a Collider on the object; the cube matches the collider's world-space bounds, so
        // it already includes the object's scale.
        Gizmos.DrawCube(transform.position, GetComponent<Collider>().bounds.size);
    }

	void Start()
	{	
        this.ItemOnZoomZone="";
        // Reads the serialized itemState before it is recomputed below.
        if(transform.parent != null && this.itemState==State.World){
            // lets check if itemprefab on zzone we need to restore this.scale after zoomin/out
            if(gameObject.transform.parent.name.StartsWith("zzone_")) {
                this.ItemOnZoomZone = transform.parent.name;
            }
        }
        this.itemState = State.World; 
        
        // The state is then derived from the parent alone: no parent, or any parent not named
        // "Slot", means World, and a parent named "Slot" means Inventory.
        if(transform.parent==null)// affect when ho items are instantiated on start
            this.itemState = State.World;
        else if(transform.parent.name == "Slot")
            this.itemState = State.Inventory;
        else
            this.itemState = State.World;

        // Items that load already sitting in a slot get the icon sprite and the same 0.55 scale
        // the pickup tween ends on.
        if(itemState == State.Inventory)
        {
            gameObject.GetComponent<tk2dSprite>().SetSprite(this.iconSprite);   
            gameObject.transform.localScale = new Vector3(0.55f,0.55f,0);
        }

        CheckItemAvailable();                
		pickPressed = false;
        dragInProgress = false;

        // An empty tooltip falls back to the text TAMCXML returns for this object's name.
        if(this.tooltip=="") {
            this.tooltip= TAMCXML.GetItemTooltip(gameObject.name);
        }
	}
	
	// Update is called once per frame
	void Update()
	{
        if (dragInProgress)
        {
        	// The z of -6.5 is fixed, so the dragged item keeps the same depth wherever the cursor
        	// goes.
        	draggedPosition= GameObject.Find("GUICamera").GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(draggedPosition.x, draggedPosition.y, -6.5f);
            itemDragged=true;
            // Any tooltip is removed while an inventory item is dragged, under either its plain or
            // its "(Clone)" name.
            if(itemState == State.Inventory) {
                if(GameObject.Find("tooltip_text")) {
                    Destroy(GameObject.Find("tooltip_text"));
                }
                if(GameObject.Find("tooltip_text(Clone)")) {
                    Destroy(GameObject.Find("tooltip_text(Clone)"));
                }
            }
        }
	}
	void RepositionItemY()
	{
		// Requires a parent; lines the item's y up with the parent's and keeps x and z.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.parent.position.y, gameObject.transform.position.z);
	}

    void OnMouseDown () {
        // Any object tagged "arc" means an item is still flying to a slot or a hidden object is
        // being collected, so all clicks are ignored until that object is gone.
        if(GameObject.FindGameObjectWithTag("arc")==null) {
            // A "cantgo" object blocks clicks, except on the two items named here.
            if (GameObject.FindGameObjectWithTag("cantgo")==null || this.gameObject.name == "item_magnet04" || this.gameObject.name=="item_keg_with_tap") {
                Messenger.Broadcast ("destroy hint anim");
                if(this.itemState==State.World) {  
                    // The collider is switched off at once so repeated clicks can't re-enter;
                    // PauseItem turns it back on after 0.2 s.
                    this.gameObject.GetComponent<Collider>().enabled = false;
                    StartCoroutine(PauseItem());
                    if(!itemInAir) {
                        // Besides the item's own action, two follow-up actions are set when their
                        // prerequisite action is already recorded.
                        if (itemActionName != "") {
                            TAMCXML.SetAction(itemActionName);
                            if(itemActionName=="lens_picked" && TAMCXML.CheckAction("chess_puzzle_solved")) {
                                TAMCXML.SetAction("library_desk_done");
                            }
                            if(itemActionName=="chloroform_picked" && TAMCXML.CheckAction("pick_bomb_hint")) {
                                TAMCXML.SetAction("hatch_fridge_done");
                            }
                        }
                        pickPressed = true;
                        itemInAir = true; 

                        // The arc parent must exist before OnHudPlaceItem runs, because that
                        // method finds it by the name "Arc Parent " plus this object's name and
                        // tweens it.
                        CreateArcParent();
                        this.OnHudPlaceItem(gameObject.name);
                        
                        gameObject.layer=8;
                        Messenger.Broadcast("hud up pop");
                    }//if !itemInAir
                }

                // The world branch above leaves itemState as World until ParentItem runs, so one
                // click never takes both branches.
                if(itemState==State.Inventory) { 
                    if(!pickPressed) {
                        if(GameObject.FindGameObjectWithTag("arc") == null) {
                            // The first click lifts the item out of its slot and starts the drag;
                            // the next click, with dragInProgress set, drops it.
                            if (!dragInProgress) {
                                currentSlotNumber=this.gameObject.transform.parent.GetComponent<Slot>().slotNumber;
                                // Clearing the parent is what lets Update move the item freely in
                                // world space.
                                transform.parent = null;
                                dragInProgress = true;

                                //sortiramo slot array
                                GameObject.Find("InventoryManager").GetComponent<InventoryManager>().SortSlot(gameObject.name,currentSlotNumber);
                            } else {
                                // The collider goes off before CheckHotspot so the raycast reports
                                // what lies behind the item rather than the item itself;
                                // CheckHotspot turns it back on when the item returns to a slot.
                                this.gameObject.GetComponent<Collider>().enabled = false;
                                CheckHotspot();
                                pickPressed = false;
                                itemDragged = false;
                                dragInProgress=false;
                            }
                        }
                    }
                }//if inventory state==inventory
            }//if cantgo
        }//if arc
    }//OnMouseDown

	void ResetInAir() 
	{
        // Clears the flight flags and lowers the HUD only if a HUD object exists in the scene.
        itemInAir = false;
        itemInSort = false;
        if(GameObject.Find( "HUD" ) != null) {
            GameObject.Find("HUD").GetComponent<HUD>().OnHudDown();
        }
    }
    void OnMouseEnter () {
        // The hand cursor is shown only when playerDifficulty is below 2.
        if(GameManager.playerDifficulty < 2) {
            Messenger.Broadcast("cursor hand");    
        }
        switch(itemState) {
            case State.Inventory:
                // Any open tooltip is removed first, so only this item's tooltip is shown.
                if(GameObject.Find("tooltip_text")) {
                    Destroy(GameObject.Find("tooltip_text"));
                }
                if(GameObject.Find("tooltip_text(Clone)")) {
                    Destroy(GameObject.Find("tooltip_text(Clone)"));
                }
                Messenger<string,GameObject>.Broadcast("show item tooltip",tooltip,gameObject);
                break;
            default:break;
        }
    }
    void OnMouseExit () {
        if(GameManager.playerDifficulty < 2) {
            Messenger.Broadcast("cursor default");
        }
        switch(itemState) {
            case State.Inventory:
                if(GameObject.Find("tooltip_text")) {
                    Destroy(GameObject.Find("tooltip_text"));
                }
                if(GameObject.Find("tooltip_text(Clone)")) {
                    Destroy(GameObject.Find("tooltip_text(Clone)"));
                }
                break;
            default:break;
        }
    }

    /// <summary>
    /// Runs as the oncomplete of the arc-parent MoveTo started in OnHudPlaceItem.
    /// </summary>
    public void ParentItem() {
        // The item is detached before its arc parent is destroyed, since destroying a parent also
        // destroys its children; destroying the parent also removes the "arc" tag that blocks
        // clicks.
        transform.parent = null;
        Destroy(GameObject.Find("Arc Parent " + gameObject.name));

        // Only a world item takes the slot reserved in tchkSlot; an item that is already in the
        // inventory keeps a null parent here.
        if(itemState!=State.Inventory){
            transform.parent = tchkSlot.transform;
            tchkSlot = null;
        }
        this.itemState = State.Inventory;
        // Keeps the HUD up for 2 more seconds after the item lands.
        GameObject.Find("HUD").GetComponent<HUD>().whenHudGoingDown = Time.time + 2f;

        // The collider shrinks to a 0.35 by 0.35 box centred on the item to fit the inventory
        // icon.
        if(this.gameObject.GetComponent<BoxCollider>() != null) {
            this.gameObject.GetComponent<BoxCollider>().size= new Vector3(0.35f,0.35f,0.1f);
            this.gameObject.GetComponent<BoxCollider>().center= new Vector3(0f,0f,0f);
        }
        GameObject.Find("HUD").GetComponent<HUD>().canMove = true;
        itemInAir = false;
        // Saving comes last so the saved state sees the item as being in the inventory.
        Messenger.Broadcast("save game");
    }

    private void CheckHotspot()//kada drag zavrsi onda se bira item na mjestu hoz
    {
        // The ray goes from the dropped item along +Z for up to 1000 units, and the first collider
        // it hits is taken as the target.
        if(Physics.Raycast(transform.position, Vector3.forward, out hit, 1000))
        {
            // A matching pair uses the item up. An unmatched hit and a miss both hand the item
            // back to its slot, with the HUD held up for 2 s.
            if(GameObject.Find("InventoryManager").GetComponent<InventoryManager>().CheckPair(transform.name, hit.collider.name))//ako si sa ovim itemoum kliknuo na nesto
            {//tu sam uzeo u obzir da svaki item ima svoj kolider
                ItemFade();
                GameObject.Find("HUD").GetComponent<HUD>().canMove = true;
                Messenger.Broadcast("hud down");
            }
            else {
                GameObject.Find("HUD").GetComponent<HUD>().whenHudGoingDown = Time.time + 2f;
                Messenger.Broadcast("hud up pop");
                this.gameObject.GetComponent<Collider>().enabled = true;
                GameObject.Find("InventoryManager").GetComponent<InventoryManager>().ReattachItem(gameObject);
            }
        }
        else {
            GameObject.Find("HUD").GetComponent<HUD>().whenHudGoingDown = Time.time + 2f;
            Messenger.Broadcast("hud up pop");
            this.gameObject.GetComponent<Collider>().enabled = true;
            GameObject.Find("InventoryManager").GetComponent<InventoryManager>().ReattachItem(gameObject);
        }
    }
    private void ItemFade() {
        // The item grows by 0.3 and drifts up and to the left over 1 s, while SpriteMan.HideTween
        // is called for the same 1 s.
        iTween.ScaleAdd(gameObject, iTween.Hash("amount",new Vector3(0.3f,0.3f,0.3f),"time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
        iTween.MoveAdd(gameObject, iTween.Hash("amount",new Vector3(-0.1f,0.1f,0f),"time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
        this.gameObject.GetComponent<SpriteMan>().HideTween(1f,0f);
    }


    private void CreateArcParent() {
        GameObject.Find("HUD").GetComponent<HUD>().whenHudGoingDown = Time.time + 2f;

        // The empty parent carries the "arc" tag that blocks other clicks for as long as it
        // exists; ParentItem destroys it.
        GameObject arcParent = new GameObject();
        arcParent.name = "Arc Parent " + gameObject.name;
        arcParent.tag = "arc";
        arcParent.AddComponent<ArcParentCallback>();

        // The item is pulled to z -2.5 and the parent is placed exactly on it, so the item sits at
        // local zero and every move of the parent carries it along.
        gameObject.transform.position = new Vector3( transform.position.x, transform.position.y, -2.5f );
        arcParent.transform.position = gameObject.transform.position;
        gameObject.transform.parent = arcParent.transform;
    }

    void OnItemReattachHudDown() {
        Messenger.Broadcast("hud down");
    }

    void HudEnable() //poziva se nakon sto dodje item u slot
    {
        GameObject.Find("HUD").GetComponent<HUD>().canMove = true;
    	GameObject.Find("HUD").GetComponent<HUD>().OnHudDown();
    }

	public void ItemDestroy()//callback zove
	{
		gameObject.transform.parent=null;
        // Walks indices 0 through maxInventorySize+1 inclusive, so slotContent must hold at least
        // maxInventorySize+2 entries; every slot holding this name is cleared, not just the first.
        for (int z = 0; z <= ((InventoryManager.maxInventorySize)+1); z++) {
            if(GameObject.Find ("InventoryManager").GetComponent<InventoryManager>().slotContent[z] == gameObject.name ) {
                GameObject.Find ("InventoryManager").GetComponent<InventoryManager>().RemoveItem(gameObject.name, z);
            }
        }
		GameObject.Find ("InventoryManager").GetComponent<InventoryManager>().SetItemUsedXML(gameObject.name);

		// The object lingers for 1 s after its slot is cleared and it is marked as used.
		Destroy(gameObject,1);
	}

    public void CheckItemAvailable()//if item not available hide it
    {
        Messenger<string>.Broadcast("check item available", "");
    }

    void OnShowCarKeys() {
        // Every enabled Item listens for this message, so each one makes the same call on the
        // object named item_car_keys.
        GameObject.Find("item_car_keys").GetComponent<Renderer>().enabled=true;
    }

    public void ItemPositionOnHud(string searchItemName) {
        slots = GameObject.FindGameObjectsWithTag("Slot");
        int slotManagerIsHere=0;
        bool needsToShift=false;
        // Slot numbers are searched from 1 up to maxInventorySize; the first tagged Slot whose
        // number holds the item decides the shift and ends the search.
        for(int i=1;i<((InventoryManager.maxInventorySize)+1);i++) {
            foreach (GameObject slot in slots) {
                if (GameObject.Find ("InventoryManager").GetComponent<InventoryManager>().slotContent[i]==searchItemName && slot.GetComponent<Slot>().slotNumber==i){
                    if(i>9) {//za promenu na svakoj razlicitog slova u hudu
                        slotManagerIsHere=i;
                        needsToShift=true;
                    }
                    else { slotManagerIsHere=i; }

                    if(needsToShift) { 
                        int calcx = 0;
                        // The shift is 10 minus the slot number when that is negative, and 0
                        // otherwise: slot 13 gives abs(10-13)=3, negated to "-3", while slots 1 to
                        // 10 give "0".
                        if(10-slotManagerIsHere<0) {
                            calcx=System.Math.Abs(10-slotManagerIsHere);
                        }
                        calcx = -1*calcx;
                        Messenger<string>.Broadcast("move hud at position",calcx.ToString());
                    }
                    else {
                        int calcx = 0;
                        if(10-slotManagerIsHere<0) {
                            calcx=System.Math.Abs(10-slotManagerIsHere);
                        }
                        calcx=-1*calcx;
                        Messenger<string>.Broadcast("move hud at position",calcx.ToString());
                    }
                    return;
                }
            }   
        }
    }
    

    private void OnHudPlaceItem(string iCalledHud) {
        bool needsToShift=false;
        int slotManagerIsHere=0;
        // Only the clicked world item acts; any other name, or an item already in the inventory,
        // does nothing.
        if(gameObject.name==iCalledHud && itemState==State.World) {//ovde je trenutak kad ostali pogledamo da odaberu, taj zove svoj pickup
            bool tryBreak=false;
            slots = GameObject.FindGameObjectsWithTag("Slot");
            for(int i=1;i<((InventoryManager.maxInventorySize)+1);i++) {
                foreach (GameObject slot in slots) {
                    // Picks the lowest slot number in 1..maxInventorySize whose content is null or
                    // empty and that has a tagged Slot object with that number; if no slot is
                    // free, nothing is added or tweened.
                    if ( GameObject.Find ("InventoryManager").GetComponent<InventoryManager>().slotContent[i]==null ||  GameObject.Find ("InventoryManager").GetComponent<InventoryManager>().slotContent[i]=="") {
                        if(slot.GetComponent<Slot>().slotNumber==i) {
                            GameObject.Find ("InventoryManager").GetComponent<InventoryManager>().AddItem(iCalledHud,i);
                            gameObject.GetComponent<tk2dSprite>().SetSprite(this.iconSprite);

                            tchkSlot=slot;
                            tempSlotNum=i;

                            // Unlike ItemPositionOnHud, this broadcasts the HUD shift only for
                            // slots above 9: slot 12 sends "-2", slot 10 sends "0", and lower
                            // slots send nothing.
                            if(i>9) {//za promenu na svakoj razlicitog slova u hudu
                                slotManagerIsHere=i;
                                needsToShift=true;
                            }
                            else { slotManagerIsHere=i; }

                            if(needsToShift) {
                                int calcx = 0;
                                if(10-slotManagerIsHere<0) {
                                    calcx=System.Math.Abs(10-slotManagerIsHere);
                                }
                                calcx=-1*calcx;
                                Messenger<string>.Broadcast("move hud at position",calcx.ToString());
                            }

                            Messenger<string>.Broadcast ("pickup", gameObject.name);

                            tryBreak=true;
                            GameObject arcParent=GameObject.Find( "Arc Parent " + gameObject.name );
                            // The item rises by lobHeight in the first half of lobTime and falls
                            // back by the same amount in the second half, so relative to its
                            // parent it ends where it started.
                            iTween.MoveBy (gameObject, iTween.Hash ("y", this.lobHeight, "time", this.lobTime / 2f, "easeType", iTween.EaseType.easeOutQuad));
                            iTween.MoveBy (gameObject, iTween.Hash ("y", -this.lobHeight, "time", this.lobTime / 2f, "delay", this.lobTime / 2f, "easeType", iTween.EaseType.easeInQuad));

                            // Meanwhile the parent travels for the full lobTime to the slot's x
                            // and z at a fixed y of -0.875, and its oncomplete calls ParentItem on
                            // this item.
                            iTween.MoveTo( arcParent, iTween.Hash( "name", "itemInventory", "position", new Vector3(slot.transform.position.x,-0.875f,slot.transform.position.z), "time", this.lobTime, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "ParentItem", "oncompletetarget", gameObject));
                            // The item scales up to 1.5 within 0.3 s, then from 1 s on shrinks to
                            // the 0.55 inventory size, ending at 1.3 s together with the flight.
                            iTween.ScaleTo(gameObject, iTween.Hash("name","povecavanje", "x",1.5f, "y",1.5f, "z",1, "time",0.3f, "easeType", iTween.EaseType.linear));
                            iTween.ScaleTo(gameObject, iTween.Hash("name","smanjivanje", "x",0.55f, "y",0.55f, "z",1, "time",0.3f, "easeType", iTween.EaseType.easeOutQuad,"delay",1));
                            //bouncy move
                        }
                    }
                    //ovom smo provjerili sve slotove
                    if(tryBreak) {
                        // The flag ends this foreach and then the outer for loop below, so only
                        // one slot is claimed.
                        break;
                    }
                }//foreach
                //a ovom smo izvukli iz prva dva
                if(tryBreak) {
                    break;
                }
            }
            // With no free slot the item stays in the world and its arc parent goes, so the "arc"
            // tag does not block every later click.
            if(!tryBreak) {
                transform.parent = null;
                Destroy(GameObject.Find("Arc Parent " + gameObject.name));
                itemInAir = false;
            }
        }
    }

    
    IEnumerator PauseItem () {
        // Runs 0.2 s after a world click; the zoom-zone message carries the parent name captured
        // in Start.
        yield return new WaitForSeconds(0.2f);
        if(ItemOnZoomZone != "") {
            Messenger<string>.Broadcast("zzone check finished",ItemOnZoomZone);
        }
        this.gameObject.GetComponent<Collider>().enabled = true;
    }

    void OnDraggingStart(DragInfo dragInfo){
    }
    void OnDragging(DragInfo dragInfo){
        
    }
    void OnDraggingEnd(DragInfo dragInfo){
    }
    void OnMultiTap( Tap tap ){
    }

    void OnMouseUp () {
  		// Clearing this on release lets the next click on an inventory item start or end a drag.
  		pickPressed = false;
	}
}
