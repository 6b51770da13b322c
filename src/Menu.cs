/*
 * Main-menu handler: marks the game as not running and answers the back button with the exit
 * popup.
 */
using UnityEngine;
using Assets.Scripts.Popups;
using Assets.Scripts;

public class Menu : BackClickHandler
{
	public GameObject exit;
	public GameObject[] other;

	public void Start()
	{
		Settings.onGame = false;
	}

	protected override void OnBackClick()
	{
		base.OnBackClick();
		Debug.Log("OnBackClick");

		Buttons.stop = true;
		UnitySingleton<PopupsController>.Instance.Show(PopupType.Exit);
	}
}
