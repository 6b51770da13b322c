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

    public override void UpdateState()
    {
        base.UpdateState();
        Move();
    }
}
