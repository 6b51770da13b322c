/*
 * Closes on back. Close clears Buttons.stop only while isMenuWindow is set, and never resets that
 * flag.
 */
using Assets.Scripts.Popups;

class NoConnectionPopup : Popup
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
