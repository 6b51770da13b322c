/*
 * Enabling the goal banner pauses play and starts its animation. After one second it unpauses and
 * hides itself, which clears Buttons.stop.
 */
using Assets.Scripts;
using UnityEngine;

public class GoalShow : MonoBehaviour
{
    void OnEnable()
    {
        Pause.pause = true;
        animation.Play();
        Invoke("Continue", 1);
    }

    void OnDisable()
    {
        Buttons.stop = false;
    }

    void Continue()
    {
        Pause.pause = false;
        gameObject.SetActive(false);
    }
}
