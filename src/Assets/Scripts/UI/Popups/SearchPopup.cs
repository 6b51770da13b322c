using Assets.Scripts.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Popups
{
	/// <summary>
	/// Searches a one-on-one rival: after a short while picks one and loads the match.
	/// </summary>
	class SearchPopup : Popup
	{
		private const float SearchTime = 2f;

		public Text searchText;
		public Text cancelText;

		public override void OnBackClick()
		{
			OnCancelBtnClick();
		}

		public override void OnShow()
		{
			base.OnShow();
			searchText.text = LanguageManager.Texts.GetText(LanguageManager.Places.SearchPlayer);
			cancelText.text = LanguageManager.Texts.GetText(LanguageManager.Places.Cancel);
			Invoke("FoundRival", SearchTime);
		}

		private void FoundRival()
		{
			PlayerNames.rival = Constants.players[Random.Range(0, Constants.players.Length)];
			Application.LoadLevel("Game");
		}

		/// <summary>
		/// Stops the search, so no match loads.
		/// </summary>
		public void OnCancelBtnClick()
		{
			CancelInvoke();
			Close();
			Buttons.stop = false;
		}
	}
}
