/*
 * Closes on back and adds nothing beyond the base popup's show and close.
 */
using Assets.Scripts.Popups;
using UnityEngine.UI;

class NoVideosPopup : Popup
{
	public override void OnBackClick()
	{
		Close();
	}

	public override void Close()
	{
		base.Close();
	}

	public override void OnShow()
	{
		base.OnShow();
	}

}
