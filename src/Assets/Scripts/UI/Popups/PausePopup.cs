using Assets.Scripts.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Popups
{
	/// <summary>
	/// Pause screen of a match: the score saved when the pause began, resume and exit.
	/// </summary>
	class PausePopup : Popup
	{
		public Text topScoreText;
		public Text botScoreText;

		/// <summary>
		/// The back key resumes the match.
		/// </summary>
		public override void OnBackClick()
		{
			OnResumeBtnClick();
		}

		public override void OnShow()
		{
			base.OnShow();
			topScoreText.text = ResultScore.savedTop.ToString();
			botScoreText.text = ResultScore.savedBot.ToString();
		}

		public void OnResumeBtnClick()
		{
			Pause.pause = false;
			Buttons.stop = false;
			Close();
		}

		/// <summary>
		/// During a championship leaving is confirmed first (it counts as a loss); otherwise the
		/// menu loads.
		/// </summary>
		public void OnExitBtnClick()
		{
			if (Settings.championship)
			{
				PopupsController.Instance.Show(PopupType.ExitChampionship);
			}
			else
			{
				Pause.pause = false;
				Buttons.stop = false;
				Application.LoadLevel("Menu");
			}
		}
	}
}
