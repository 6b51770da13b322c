using Assets.Scripts.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Popups
{
	/// <summary>
	/// Shown at the start of a match against the bot: the player's name against the rival's. Play
	/// is held until it closes itself.
	/// </summary>
	class PlayersPopup : Popup
	{
		private const float ShowTime = 2f;

		public Text playerNameText;
		public Text rivalNameText;

		/// <summary>
		/// Ignored; the popup closes by itself.
		/// </summary>
		public override void OnBackClick()
		{
		}

		/// <summary>
		/// The rival is the championship's opponent, the one found by the search in a one-on-one
		/// match, else (training) a random name.
		/// </summary>
		public override void OnShow()
		{
			base.OnShow();
			Pause.pause = true;
			Buttons.stop = true;
			playerNameText.text = PlayerPrefs.GetString("nameOfPlayer");
			if (Settings.championship)
			{
				rivalNameText.text = Championship.getCurrentOpponentName();
			}
			else if (Settings.oneByOne)
			{
				rivalNameText.text = PlayerNames.rival;
			}
			else
			{
				rivalNameText.text = Constants.players[Random.Range(0, Constants.players.Length)];
			}
			Invoke("StartGame", ShowTime);
		}

		private void StartGame()
		{
			ApplyGameElements.DestroyPlayersName();
		}
	}
}
