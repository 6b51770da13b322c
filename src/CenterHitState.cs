/*
 * Chases the puck at half speed, with the target jumping each physics step between the puck's
 * right and left side, one puck radius away.
 */
using UnityEngine;

public class CenterHitState : BaseState
{
    private const float startSpeedMultiplier = 0.5f;
    private const float delayTimeConst = 0;

    public CenterHitState(BotFSM fsm) : base(fsm)
    {
        delayTime = delayTimeConst;
        speedMultiplier = startSpeedMultiplier;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        Move();
    }

    /// <summary>
    /// Replaces the base Move, so no hit check runs here.
    /// </summary>
    public override void Move()
    {
        if (BotFSM.bot.left)
        {
            BotFSM.bot.position = new Vector2(BotFSM.bot.puck.rigidbody2D.position.x + BotFSM.bot.puck.GetComponent<CircleCollider2D>().radius, BotFSM.bot.puck.rigidbody2D.position.y);
            BotFSM.bot.left = false;
        }
        else
        {
            BotFSM.bot.position = new Vector2(BotFSM.bot.puck.rigidbody2D.position.x - BotFSM.bot.puck.GetComponent<CircleCollider2D>().radius, BotFSM.bot.puck.rigidbody2D.position.y);
            BotFSM.bot.left = true;
        }
        BotFSM.isChanged = false;
        Moving();
    }

    /// <summary>
    /// Blocks installing the next switch until Move clears the flag on the following step.
    /// </summary>
    public override void AfterChange()
    {
        BotFSM.isChanged = true;
    }

    /// <summary>
    /// Empty, so changeState is not re-armed.
    /// </summary>
    public override void PrepareChangeState()
    {
    }
}
