/*
 * Asks whether to quit: back closes it and clears Buttons.stop, and Yes quits the application.
 */
namespace Assets.Scripts.Popups
{
    class ExitPopup : Popup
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

		public void OnYesBtnClick()
		{
			UnityEngine.Application.Quit();
		}
	}
}
