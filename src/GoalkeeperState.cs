using UnityEngine;

/// <summary>
/// Moves at half speed toward the point given to ToGoalkeeperState, after a 0.5 s switch delay.
/// </summary>
public class GoalkeeperState : BaseState
{
    private const float startSpeedMultiplier = 0.5f;
    private const float delayTimeConst = 0.5f;

    public GoalkeeperState(BotFSM fsm) : base(fsm)
    {
        delayTime = delayTimeConst;
        speedMultiplier = startSpeedMultiplier;
    }

    /// <summary>
    /// Runs when the switch lands: the idle patrol has moved the target meanwhile, so it is set
    /// again to the predicted point that Puck kept in the bot's point.
    /// </summary>
    public override void PrepareChangeState()
    {
        BotFSM.bot.position = BotFSM.bot.point.point;
        base.PrepareChangeState();
    }

    public override void UpdateState()
    {
        base.UpdateState();
        Move();
    }
}
