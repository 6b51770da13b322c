/*
 * Chases the puck after a hit is triggered, switching in after 0.5 seconds and steering at half
 * speed toward a target that alternates each step between the puck's right and left, one bot
 * radius away.
 */
using UnityEngine;

public class HitState : BaseState
{
    private const float startSpeedMultiplier = 0.5f;
    private const float delayTimeConst = 0.5f;

    public HitState(BotFSM fsm) : base(fsm)
    {
        delayTime = delayTimeConst;
        speedMultiplier = startSpeedMultiplier;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        Move();
    }

    public override void Move()
    {
        // Not gated by changeState, so this request repeats each step while Puck.hit is false.
        if(Puck.hit == false) BotFSM.CurrentState = BotFSM.returnToIdleState;
        // Leaving the box's vertical span, or straying over 6 units from the puck, requests a
        // return once and re-arms bot.hit.
        if (BotFSM.bot.puck.rigidbody2D.position.y > BotFSM.bot.center.y - BotFSM.bot.size.y / 2f && BotFSM.bot.puck.rigidbody2D.position.y < BotFSM.bot.center.y + BotFSM.bot.size.y/2f) {}
        else {if (changeState) { changeState = false; BotFSM.bot.hit = true;     BotFSM.CurrentState = BotFSM.returnToIdleState; } }

        if (Vector2.Distance(BotFSM.bot.position, BotFSM.bot.puck.position) > 6 && changeState) {changeState = false; BotFSM.bot.hit = true; BotFSM.CurrentState = BotFSM.returnToIdleState; }

        if (BotFSM.bot.left)
        {
            BotFSM.bot.position = new Vector2(BotFSM.bot.puck.rigidbody2D.position.x + BotFSM.bot.radius, BotFSM.bot.puck.rigidbody2D.position.y);
            BotFSM.bot.left = false;
        }
        else
        {
            BotFSM.bot.position = new Vector2(BotFSM.bot.puck.rigidbody2D.position.x - BotFSM.bot.radius, BotFSM.bot.puck.rigidbody2D.position.y);
            BotFSM.bot.left = true;
        }

        base.Move();
    }
}
