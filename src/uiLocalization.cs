/*
 * At Awake, looks up localizationReference through TAMCXML and writes the result into a sibling
 * Unity UI Text, a 2D Toolkit text mesh, or both if both are present.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILocalization : MonoBehaviour
{
	public string localizationReference;
	private string guiLocalText;

	void Awake()
	{
		guiLocalText = TAMCXML.GetUILocalization(localizationReference);
		if (gameObject.GetComponent<UnityEngine.UI.Text>() != null)
		{
			gameObject.GetComponent<UnityEngine.UI.Text>().text = guiLocalText;
		}
		if (gameObject.GetComponent<tk2dTextMesh>() != null)
		{
			gameObject.GetComponent<tk2dTextMesh>().text = guiLocalText;
		}
	}
}
