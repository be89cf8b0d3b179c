/*
 * Sits on each spark and cap slot and remembers which cable head is inside its trigger. A "parent
 * head" broadcast naming that head then snaps it into the slot as a child, while leaving the
 * trigger forgets the head and unparents it. PuzzleCablesManager reads objToparent together with
 * the slot's child count to judge each connection.
 */
using UnityEngine;

public class PuzzleCablesSpark : MonoBehaviour 
{
	/// <summary>
	/// Name of the head last seen inside this trigger, or an empty string after a head leaves.
	/// </summary>
	public string objToparent;
	
	void OnEnable()
	{
		Messenger<string>.AddListener("parent head", ParentHead);
	}
	
	void OnDisable()
	{
		Messenger<string>.RemoveListener("parent head", ParentHead);
	}
	
	void OnTriggerStay(Collider other)
	{
		// The first three letters of the slot's name choose which heads count: spark slots accept
		// only cableN_head and cap slots only cableBN_head. A slot name shorter than three
		// characters makes Substring throw.
		if (this.gameObject.name.Substring(0,3) == "spa")
		{
			if(other.GetComponent<Collider>().name == "cable1_head"
				|| other.GetComponent<Collider>().name == "cable2_head"
				|| other.GetComponent<Collider>().name == "cable3_head"
				|| other.GetComponent<Collider>().name == "cable4_head")
			{
				objToparent = other.GetComponent<Collider>().name;
			}
			
		} else if (this.gameObject.name.Substring(0,3) == "cap")
		{
			if(other.GetComponent<Collider>().name == "cableB1_head"
				|| other.GetComponent<Collider>().name == "cableB2_head"
				|| other.GetComponent<Collider>().name == "cableB3_head"
				|| other.GetComponent<Collider>().name == "cableB4_head")
			{
			objToparent = other.GetComponent<Collider>().name;
			}
		}
	}
	
	/// <summary>
	/// Either kind of head clears the record and is unparented, whatever the slot type.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.GetComponent<Collider>().name == "cable1_head"
			|| other.GetComponent<Collider>().name == "cable2_head"
			|| other.GetComponent<Collider>().name == "cable3_head"
			|| other.GetComponent<Collider>().name == "cable4_head")
		{
			objToparent = "";
			other.transform.parent = null;
		}
		
		if(other.GetComponent<Collider>().name == "cableB1_head"
			|| other.GetComponent<Collider>().name == "cableB2_head"
			|| other.GetComponent<Collider>().name == "cableB3_head"
			|| other.GetComponent<Collider>().name == "cableB4_head")
		{
		objToparent = "";
		other.transform.parent = null;
		}
		
	}

	private void ParentHead(string headObject)
	{
		// Every slot receives the broadcast, but only the slot whose recorded name matches moves
		// and parents the head, then disables its own collider, which is now the head's parent.
		if(headObject == objToparent)
		{
			GameObject.Find(headObject).transform.position = this.transform.position;
			GameObject.Find(headObject).transform.parent = this.transform;
			GameObject.Find(headObject).transform.parent.GetComponent<Collider>().enabled = false; // this the object's parent
			Messenger.Broadcast("car caps sfx");
		}
	}
}
