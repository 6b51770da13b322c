/*
 * Sends the bot back to a random point in its home band at quarter speed and requests idle once it
 * arrives.
 */
using UnityEngine;

public class ReturnIdleState : BaseState
{
    private const float yMinBound = 6.9f;
    private const float yMaxBound = 8.5f;
    private const float startSpeedMultiplier = 0.25f;
    private const float delayTimeConst = 0;

    /// <summary>
    /// Shared with IdleState as the patrol's x limit.
    /// </summary>
    public static float xBound = 3.6f;

    /// <summary>
    /// False after each landing and at start, so the first update picks a new point.
    /// </summary>
    private bool setPoint;

    public ReturnIdleState(BotFSM fsm) : base(fsm)
    {
        speedMultiplier = startSpeedMultiplier;
        delayTime = delayTimeConst;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        if (!setPoint) 
            SetStartPoint();
        Move();
    }

    public void SetStartPoint()
    {
        setPoint = true;
        // y falls between 6.9 and 8.5.
        BotFSM.bot.position = new Vector2(UnityEngine.Random.Range(xBound, -xBound), UnityEngine.Random.Range(yMinBound, yMaxBound));
    }

    public override void PrepareChangeState()
    {
        setPoint = false;
        base.PrepareChangeState();
    }

    public override void Move()
    {
        // Within 0.5 of the target point counts as arrived.
        if (
            (new Vector2(BotFSM.bot.rigidbody2D.transform.localPosition.x, BotFSM.bot.rigidbody2D.transform.localPosition.y) - BotFSM.bot.position).magnitude < 0.5f
            && changeState) {changeState = false;ToIdleState();}
        // Runs hit detection, so a hit can interrupt the return.
        base.Move();
    }
}
