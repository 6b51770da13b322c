/*
 * Fills the experience bar and its label from static Experience values and shows the saved player
 * name when the menu starts; the back action runs the base handler, sets Buttons.stop, then opens
 * the Exit popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

public class MenuUI : BackClickHandler
{
    public Image experienceBar;
    public Text experienceText;
    public Text usernameText;

    private void Start()
    {
        // The float cast keeps the ratio from truncating to zero; 30 of 120 experience fills a
        // quarter of the bar (0.25).
        experienceBar.fillAmount = (float)Experience.currentExperience / Experience.experienceToNextlevel;
        experienceText.text = Experience.currentExperience + "/" + Experience.experienceToNextlevel;
        // GetString returns an empty string when no name has been saved under this key.
        usernameText.text = PlayerPrefs.GetString("nameOfPlayer");
    }

    private void Close()
    {
        Debug.Log("Username: " + usernameText.text);
    }

    protected override void OnBackClick()
    {
        base.OnBackClick();

        Debug.Log("OnBackClick");
        Buttons.stop = true;
        // The Exit popup is shown through the shared PopupsController singleton instance.
        Assets.Scripts.UnitySingleton<Assets.Scripts.Popups.PopupsController>.Instance.Show(Assets.Scripts.Popups.PopupType.Exit);
    }
}
