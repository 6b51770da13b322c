/*
 * Closes on back and always clears Buttons.stop when it closes.
 */
namespace Assets.Scripts.Popups
{
	class HeplPopup : Popup
	{
		public override void OnBackClick()
		{
			Close();
		}

		public override void Close()
		{
			base.Close();
			Buttons.stop = false;
		}

		public override void OnShow()
		{
			base.OnShow();
		}
	}
}
