/*
 * Presents a reward item when 'activate result item' is broadcast. It shows the holder, item and
 * name sprites with the item's tooltip text. After two seconds it spawns the item prefab from
 * Resources/Items, marks the item available and places it at this object's position on the GUI
 * layer.
 */
using UnityEngine;
using System.Collections;

public class ResultItem : MonoBehaviour
{	
	public string resultItemName;

	void OnEnable ()
	{
		Messenger.AddListener("activate result item", ActivateResultItem);	
	}

	void OnDisable ()
	{
		Messenger.RemoveListener("activate result item", ActivateResultItem);	
	}
	
	void ActivateResultItem ()
	{
		SpriteShow("result_item_holder");
		SpriteShow("result_item");
		SpriteShow("result_item_name");
		GameObject.Find("result_item_holder").transform.position = new Vector3 (0, 0, -4.6f);
		TAMCXML.GetItemTooltip(resultItemName);
		GameObject.Find("result_item_name").GetComponent<tk2dTextMesh>().text = TAMCXML.GetItemTooltip(resultItemName);
		GameObject.Find("result_item_name").GetComponent<tk2dTextMesh>().Commit();
		StartCoroutine(GiveResultItem());
	}
	
	IEnumerator GiveResultItem ()
	{
		yield return new WaitForSeconds(2f);
		GameObject item = Instantiate(Resources.Load("Items/"+resultItemName)) as GameObject;
		item.name = resultItemName;
		TAMCXML.SetItemAvailable(resultItemName);
		item.gameObject.layer = LayerMask.NameToLayer("GUI");
		item.GetComponent<tk2dBaseSprite>().SortingOrder = 1;
		item.transform.position = new Vector3 (transform.position.x, transform.position.y, -4.7f);
		yield return new WaitForSeconds(0.1f);
		// The spawned item receives OnMouseDown as if clicked, so its own click handling runs
		// without player input.
		item.SendMessage("OnMouseDown");
		SpriteHide("result_item");
		yield return new WaitForSeconds(2f);
		item.gameObject.layer = LayerMask.NameToLayer("GUI");
		item.GetComponent<tk2dBaseSprite>().SortingOrder = 0;
		// DONT_REQUIRE_LISTENER lets the broadcast go out even when nothing is listening for it.
		Messenger.Broadcast("enable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	public void SpriteHide(string spriteObj)
	{
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1, 0); 
	}
	
	public void SpriteShow(string spriteObj)
	{
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0, 1); 
	}

}
