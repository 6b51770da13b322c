/*
 * Shows the result screen of a championship game. OnShow fills in both player names and picks the
 * headline text from Championship.currentState. The buttons lead to the shop, the leaderboard, a
 * store page, the next championship step or the menu. Closing clears the static stop, pause and
 * championship flags.
 */
using System;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Assets.Scripts.Popups
{
    class ChampionshipPopup : Popup
    {
        public enum Type
        {
            WinGame,
            LoseGame,
            WinChampionship,
            LoseChampionship,
        }

		public Text playername_1;
		public Text playername_2;
        public LanguageManager text;
        private static Dictionary<String, int> nw;

        public override void OnBackClick()
        {
        }

        public override void Close()
        {
            Buttons.stop = false;
            Pause.pause = false;
            Settings.championship = false;
        }

        public override void OnShow()
        {
            base.OnShow();
			// The player's own name is the one saved in PlayerPrefs under "nameOfPlayer".
			playername_1.text = UnityEngine.PlayerPrefs.GetString("nameOfPlayer");
			playername_2.text = Championship.getCurrentOpponentName();
            // The state is matched by its name as a string. A state with no matching case leaves
            // text.place as it was, and UpdateText then redraws that earlier text.
            switch (Championship.currentState.ToString())
            {
                case "WinGame":
                    text.place = LanguageManager.Places.YouWin;                 
                    break;
                case "LoseGame":
                    text.place = LanguageManager.Places.YouLose;
                    break;
                case "WinChampionship":
                    text.place = LanguageManager.Places.WinChampionship;
                    break;
                case "LoseChampionship":
                    text.place = LanguageManager.Places.LoseChampionship;
                    break;

            }
            text.UpdateText();
        }


        public void OnShopBtnClick()
        {
			PopupsController.Instance.Show(PopupType.Shop);
            // With NoMoneyPopup.isMenuWindow false, a no-money popup reached from here leaves
            // Buttons.stop set when it closes, because its Close clears the flag only for menu
            // windows.
            NoMoneyPopup.isMenuWindow = false;
            ShopPopup.isMenuWindow = false;

			UnityEngine.Debug.Log("Buttons " + Buttons.stop);
        }

        public void OnLeaderboardBtnClick()
        {
            GameService.Instance.OnShowLeaderBoard();
        }

        public void OnRateUsBtnClick()
        {
            UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=air.hockey.glow");
        }

        public void OnReturnChampioshipHome()
        {
            // Close runs first, so championship mode is already off when
            // CheckWinOrLoseChampionship runs.
            Close();
            Championship.CheckWinOrLoseChampionship();
        }

        public void OnHomeBtnClick()
        {
            UnityEngine.Application.LoadLevel("Menu");
            Buttons.stop = false;
        }
    }
}
