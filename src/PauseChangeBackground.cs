/*
 * On each enable, swaps the background sprite to the one indexed by the chosen table and hides or
 * shows the listed objects.
 */
using UnityEngine;

public class PauseChangeBackground : MonoBehaviour 
{
	public GameObject objectBackground;
	public Sprite[] newBackground;

	public GameObject[] hideObjects;
	public GameObject[] showObjects;
	
	void OnEnable ()
	{
		objectBackground.GetComponent<SpriteRenderer>().sprite = newBackground[(int)Settings.table];
		for (int i = 0; i < hideObjects.Length; i++)
			hideObjects[i].SetActive(false);
		for (int i = 0; i < showObjects.Length; i++)
			showObjects[i].SetActive(true);
	}	
}
