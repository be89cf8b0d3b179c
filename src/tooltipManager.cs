/*
 * Listens for two Messenger events, each carrying tooltip text and a target object, and spawns one
 * tooltip prefab from Resources beside that object. Both handlers first remove any earlier
 * tooltip, so at most one exists, then commit the text and stretch the tiled background to fit it.
 * Listeners are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipManager : MonoBehaviour
{
	
	public float ttOffset;
	public float vOffset;
	
	
	void OnEnable()
	{
		Messenger<string, GameObject>.AddListener("show item tooltip", OnShowItemTooltip);
		Messenger<string, GameObject>.AddListener("show zone navigate tooltip", OnShowZoneNavigateTooltip);		
	}

	void OnDisable()
	{
		Messenger<string, GameObject>.RemoveListener("show item tooltip", OnShowItemTooltip);
		Messenger<string, GameObject>.RemoveListener("show zone navigate tooltip", OnShowZoneNavigateTooltip);
	}
	
	void OnShowItemTooltip(string tooltipContent, GameObject itemPosition)
	{
		
		// Checks both the renamed object and the raw clone name, since an instance that was not
		// renamed keeps the (Clone) suffix.
		if (GameObject.Find("tooltip_text"))
		{
			Destroy (GameObject.Find("tooltip_text"));
		}
		if (GameObject.Find("tooltip_text(Clone)"))
		{
			Destroy (GameObject.Find("tooltip_text(Clone)"));
		}
		
		GameObject tooltip;
		tooltip = Instantiate(Resources.Load("GUI/tooltip_text")) as GameObject;
		tooltip.gameObject.name = "tooltip_text";
		tooltip.GetComponent<tk2dTextMesh>().text = tooltipContent;
		tooltip.GetComponent<tk2dTextMesh>().Commit();
		// Width grows with character count: 10 characters give (10 + 3) * 0.15 = 1.95 on x, with
		// the height fixed at 0.43.
		tooltip.GetComponentInChildren<tk2dTiledSprite>().scale = new Vector3((tooltipContent.Length + 3)*0.15f, 0.43f, 1);
		
		// Item tooltips keep the item's x and z but sit at the fixed y of -0.65.
		tooltip.transform.position = new Vector3(itemPosition.transform.position.x, -0.65f, itemPosition.transform.position.z);
    }	
	
	void OnShowZoneNavigateTooltip(string tooltipContent, GameObject zoneNavigatePosition)
	{
		
		if (GameObject.Find("tooltip_text"))
		{
			Destroy (GameObject.Find("tooltip_text"));
		}
		if (GameObject.Find("tooltip_text(Clone)"))
		{
			Destroy (GameObject.Find("tooltip_text(Clone)"));
		}
		
		GameObject tooltip;
		tooltip = Instantiate(Resources.Load("GUI/tooltip_text")) as GameObject;
		tooltip.gameObject.name = "tooltip_text";
		tooltip.GetComponent<tk2dTextMesh>().text = tooltipContent;
		tooltip.GetComponent<tk2dTextMesh>().Commit();
		tooltip.GetComponentInChildren<tk2dTiledSprite>().scale = new Vector3((tooltipContent.Length + 3)*0.15f, 0.43f, 1);
		
		// Zones right of x = 0 move the tooltip 0.1 left and others 0.1 right, pulling it toward
		// the centre.
		if (zoneNavigatePosition.transform.position.x > 0f)
		{
			ttOffset = -0.1f;
		}
		else
		{
			ttOffset = 0.1f;
		}
		
		//korekcija za tooltip back
		if (zoneNavigatePosition.name == "zone_back")
			{
			vOffset = 0.12f;
			}
			else
			{
			vOffset = 0f;
			}
		
		tooltip.transform.position = new Vector3(zoneNavigatePosition.transform.position.x + ttOffset, zoneNavigatePosition.transform.position.y + vOffset, zoneNavigatePosition.transform.position.z);
	}
}
