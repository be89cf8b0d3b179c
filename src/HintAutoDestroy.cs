/*
 * Removes this hint object eight seconds after it starts.
 */
using UnityEngine;

public class HintAutoDestroy : MonoBehaviour {

	void Start () {
	
		Destroy(gameObject, 8);
	}
}
