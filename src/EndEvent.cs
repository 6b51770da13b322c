/*
 * Shows the win or lose popup on request, reached through the static inst that Awake sets.
 */
using UnityEngine;

public class EndEvent : MonoBehaviour 
{
	public GameObject popapWin;
	public GameObject popapLose;

	public static EndEvent inst = null;

	void Awake()
	{
		inst = this;
	}	
	public void WinEvent()
	{
		popapWin.SetActive(true);
	}
	public void LoseEvent()
	{						
		popapLose.SetActive(true);
	}
}
