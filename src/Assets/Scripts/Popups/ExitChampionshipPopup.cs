/*
 * Confirms leaving a championship. Back closes it and clears Buttons.stop. Yes records a lost
 * game, ends championship mode, runs the championship result check and loads the Menu scene.
 */
namespace Assets.Scripts.Popups
{
	class ExitChampionshipPopup : Popup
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
			base.Close();
            Championship.LoseGame();
            Settings.championship = false;
            Buttons.stop = false;
            Championship.CheckWinOrLoseChampionship();
			UnityEngine.Application.LoadLevel("Menu");
		}
	}
}
