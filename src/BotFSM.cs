/*
 * Runs the bot's state machine: Awake builds a single instance of each state and publishes them
 * and the Bot in static fields, and each unpaused physics step updates the current state.
 * Assigning CurrentState does not switch at once; it starts Delay, which after the new state's
 * delayTime runs its PrepareChangeState and then installs it unless isChanged is set.
 */
using System.Collections;
using UnityEngine;

public class BotFSM : MonoBehaviour
{
	private static BaseState _currentState;
    public static Bot bot;
    [HideInInspector]
    public static GoalkeeperState goalkeeperState;
    [HideInInspector]
    public static ReturnIdleState returnToIdleState;
    [HideInInspector]
    public static IdleState idleState;
    [HideInInspector]
    public static CenterHitState centerHitState;
    [HideInInspector]
    public static HitState hitState;

    public static BaseState CurrentState
    {
        get
        {
            return _currentState;
        }
        set
        {
            value.DelayToChangeState();
        }
    }

    /// <summary>
    /// Set by CenterHitState.AfterChange and cleared by its Move; while set, a landing switch runs
    /// its preparation but is not installed.
    /// </summary>
    public static bool isChanged = false;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.transform.name.Equals("puck")) CurrentState = returnToIdleState;
    }

    private void Awake()
    {
        bot = GetComponent<Bot>();
        goalkeeperState = new GoalkeeperState(this);
        returnToIdleState = new ReturnIdleState(this);
        idleState = new IdleState(this);
        centerHitState = new CenterHitState(this);
        hitState = new HitState(this);
    }

    private void Start()
    {
        _currentState = returnToIdleState;
    }

    private void FixedUpdate()
    {
        if(Pause.pause) return;
        _currentState.UpdateState();
        Debug.Log(_currentState);
    }

    public IEnumerator Delay(BaseState state)
    {
        yield return new WaitForSeconds(state.delayTime);
        state.PrepareChangeState();
        if(!isChanged)_currentState = state;
        state.AfterChange();
    }
}
