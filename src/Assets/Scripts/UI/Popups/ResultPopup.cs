using Assets.Scripts.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Popups
{
	/// <summary>
	/// End of a match for the six result types; each prefab sets type to the one it shows.
	/// </summary>
	class ResultPopup : Popup
	{
		/// <summary>
		/// Coins a one-player win pays: a plain 5, the price of a training or two-player match.
		/// </summary>
		public const int WinCoins = 5;

		public PopupType type;
		public Text resultText;
		public Text topScoreText;
		public Text botScoreText;
		public Text xpText;
		public Text timeText;
		/// <summary>
		/// The coins won; used by the OnePlayerWin prefab only.
		/// </summary>
		public Text coinsText;

		/// <summary>
		/// The back key leaves for the menu, as the home button does.
		/// </summary>
		public override void OnBackClick()
		{
			OnHomeBtnClick();
		}

		/// <summary>
		/// A one-player win pays its coins, keeps the amount for the double-coins video and
		/// reports the victory, once per shown popup.
		/// </summary>
		public override void OnShow()
		{
			base.OnShow();
			resultText.text = LanguageManager.Texts.GetText(Heading());
			topScoreText.text = ResultScore.savedTop.ToString();
			botScoreText.text = ResultScore.savedBot.ToString();
			xpText.text = ResultScore.xpInGame.ToString();
			timeText.text = string.Format("{0:00} : {1:00}", ResultScore.timeGame / 60, ResultScore.timeGame % 60);
			if (type == PopupType.OnePlayerWin)
			{
				Currency.Instance.AddCoins(WinCoins);
				PlayerPrefs.SetInt("lastAddCoins", WinCoins);
				coinsText.text = WinCoins.ToString();
				GameService.Instance.AddScoreToLeaderBorad();
			}
		}

		/// <summary>
		/// In two-player games the bottom (first) player is green and the top one yellow.
		/// </summary>
		private LanguageManager.Places Heading()
		{
			switch (type)
			{
				case PopupType.OnePlayerWin:
					return LanguageManager.Places.YouWin;
				case PopupType.OnePlayerLose:
					return LanguageManager.Places.YouLose;
				case PopupType.TwoPlayersWin:
					return LanguageManager.Places.BlueWin;
				case PopupType.TwoPlayersLose:
					return LanguageManager.Places.YellowWin;
				default:
					return LanguageManager.Places.Draw;
			}
		}

		public void OnHomeBtnClick()
		{
			Pause.pause = false;
			Buttons.stop = false;
			Application.LoadLevel("Menu");
		}
	}
}
