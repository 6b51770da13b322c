/*
 * Closes on back. Close clears Buttons.stop only when isMenuWindow is set, which MenuButtons does
 * before opening it from the menu.
 */
using Assets.Scripts.Popups;
using UnityEngine.UI;

class NoMoneyPopup: Popup
{
	public static bool isMenuWindow;

	public override void OnBackClick()
	{
		Close();
	}

	public override void Close()
	{
		base.Close();
		if(isMenuWindow)
		Buttons.stop = false;
	}

	public override void OnShow()
	{
		base.OnShow();
    }

}
