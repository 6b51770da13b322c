/*
 * Holds the global pause flag; setting it pauses or resumes every PauseObjects listed on the
 * scene's single instance. The back button pauses the match, saves both scores into ResultScore
 * and opens the pause popup.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Popups;

public class Pause : BackClickHandler
{
	public GameObject pauseObject;
	public PauseObjects[] objects;
    /// <summary>
    /// The setter reads inst, so it needs Awake to have run first; setting false calls DoContinue
    /// on each listed object.
    /// </summary>
    public static bool pause
    {
        set
        {
            _pause = value;
            if (value)
            {
                foreach (PauseObjects obj in inst.objects)
                {
                    obj.DoPause();
                }
            }
            else
            {			
                foreach (PauseObjects obj in inst.objects)
                {
                    obj.DoContinue();
                }
            }
        }
        get
        {
            return _pause;
        }
    }

	private static Pause inst = null;
	private static bool _pause;

	private void Awake () 
	{
		inst = this;
		_pause = false;
	}
	protected override void OnBackClick()
	{
		base.OnBackClick();
		Debug.Log("OnBackClick");

		pause = true;
		Buttons.stop = true;
		// Scores are copied before the popup opens.
		ResultScore.savedBot = Score.bot;
		ResultScore.savedTop = Score.top;
		UnitySingleton<PopupsController>.Instance.Show(PopupType.Pause);
	}
}
