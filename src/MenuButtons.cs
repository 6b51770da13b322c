/*
 * Handles the main menu buttons; each sets the static Settings mode flags before loading a scene
 * or showing a popup. Before showing a popup from the menu, a handler sets Buttons.stop and that
 * popup's static isMenuWindow flag, so the popup's Close knows to clear Buttons.stop again.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Popups;

public class MenuButtons : MonoBehaviour
{
    public void Start()
    {
        // Entering the menu marks that no game is running.
        Settings.onGame = false;
    }

    public void OnePlayerButton()
    {
        Settings.vsBot = true;
        Settings.onGame = true;
        Settings.oneByOne = true;
        Settings.training = false;

        PopupsController.Instance.Show(PopupType.SearchPopup);
    }

    public void TwoPlayersButton()
    {
        Settings.vsBot = false;
        Settings.onGame = true;
        Settings.oneByOne = false;
        Settings.training = false;

        Application.LoadLevel("Game");
    }

    public void TrainingButton()
    {
        Settings.vsBot = true;
        Settings.onGame = true;
        Settings.oneByOne = false;
        Settings.training = true;
        Debug.Log("Currency " + Currency.Instance.CoinsCount);

        // When Spend(5) returns true the SettingsOne scene loads. On false, the no-money popup
        // opens with its menu flag set, so closing it clears Buttons.stop.
        if (Currency.Instance.Spend(5))
        {
            Application.LoadLevel("SettingsOne");
        }
        else
        {
            Buttons.stop = true;
            PopupsController.Instance.Show(PopupType.NotEnoughMoney);
            NoMoneyPopup.isMenuWindow = true;

            Debug.Log("Not Enough Money");
        }

        Debug.Log("Currency " + Currency.Instance.CoinsCount);
    }

	public void ShopButton()
    {
        Buttons.stop = true;
		// Clearing NoMoneyPopup's flag means a no-money popup raised later from the shop leaves
		// Buttons.stop set when it closes.
		NoMoneyPopup.isMenuWindow = false;
		ShopPopup.isMenuWindow = true;

		PopupsController.Instance.Show(PopupType.Shop);
    }

    public void SettingsButton()
    {
        Buttons.stop = true;
		SettingsPopup.isMenuWindow = true;

		PopupsController.Instance.Show(PopupType.Settings);
    }

	public void LeaderBoardButton()
	{
		GameService.Instance.OnShowLeaderBoard();
	}

    public void StatisticsButton()
    {
        Application.LoadLevel("Profile");
    }

	public void FreeCoinsButton()
	{
        Buttons.stop = true;
		FreeCoinsPopup.isMenuWindow = true;

		PopupsController.Instance.Show(PopupType.FreeCoins);
	}
}
