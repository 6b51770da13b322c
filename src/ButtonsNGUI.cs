/*
 * The pause button toggles the pause flag, saves both scores and opens the Pause popup; every
 * third press also shows a fullscreen ad and restarts the count.
 */
using UnityEngine;
using Assets.Scripts.Popups;
using Assets.Scripts;

public class ButtonsNGUI : MonoBehaviour
{
    public void PauseButtonOnClick()
    {
        Pause.pause = !Pause.pause;
        ResultScore.savedBot = Score.bot;
        ResultScore.savedTop = Score.top;
        UnitySingleton<PopupsController>.Instance.Show(PopupType.Pause);
        Settings.pauseInGameCount ++;
        if (Settings.pauseInGameCount == 3)
        {
            AdSDK.ShowFullscreen();
            Settings.pauseInGameCount = 0;
        }
    }
}
