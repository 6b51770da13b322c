/*
 * Shared base for the bot's states: each steers the bot toward Bot.position through Moving and
 * requests switches by assigning BotFSM.CurrentState, which installs the new state only after its
 * delayTime.
 */
using UnityEngine;

public abstract class BaseState
{
    protected readonly BotFSM fsm;
    /// <summary>
    /// Seconds BotFSM.Delay waits before this state is switched in.
    /// </summary>
    public float delayTime;
    protected float speedMultiplier = 1;
    /// <summary>
    /// One-shot guard for exit requests in subclasses; PrepareChangeState re-arms it when this
    /// state lands.
    /// </summary>
    protected bool changeState = true;

    public BaseState(BotFSM fsm)
    {
        this.fsm = fsm;
    }

    public virtual void UpdateState()
    {
        if (Pause.pause) return;
    }

    public virtual void Move()
    {
        if (BotFSM.bot.hit)
        {
            // Enters hitState only while armed, with the puck inside the box's vertical span and
            // within 4.5 units; clearing hit stops repeat requests.
            if (BotFSM.bot.puck.rigidbody2D.position.y > BotFSM.bot.center.y - BotFSM.bot.size.y / 2f && BotFSM.bot.puck.rigidbody2D.position.y < BotFSM.bot.center.y + BotFSM.bot.size.y / 2f && Vector2.Distance(BotFSM.bot.transform.position, BotFSM.bot.puck.position) < 4.5)
            {
                BotFSM.bot.hit = false;
                BotFSM.CurrentState = BotFSM.hitState;
            }
        }
            
        Moving();
    }

    public void Moving()
    {
        // Proportional steering: speed grows with the gap to the target, e.g. a table gain of 4, a
        // 2-unit gap and multiplier 0.5 give speed 4.
        BotFSM.bot.rigidbody2D.velocity = Constants.diffSpeed[(int) (Settings.training ? Settings.difficult : Settings.difficultOneByOne)] * (BotFSM.bot.position - BotFSM.bot.rigidbody2D.position) * speedMultiplier;
    }

    public virtual void PrepareChangeState()
    {
        changeState = true;
    }

    public virtual void ToGoalkeeperState(Vector2 point)
    {
        BotFSM.bot.position = point;
        BotFSM.CurrentState = BotFSM.goalkeeperState;
    }

    public virtual void ToIdleState()
    {
        BotFSM.CurrentState = BotFSM.idleState;
    }

    public virtual void ToHitState()
    {
        BotFSM.CurrentState = BotFSM.hitState;
    }

    public virtual void ToReturnIdleState()
    {
        BotFSM.CurrentState = BotFSM.returnToIdleState;
    }

    public virtual void ToCenterHitState()
    {
        BotFSM.CurrentState = BotFSM.centerHitState;
    }

    public void DelayToChangeState()
    {
        fsm.StartCoroutine(fsm.Delay(this));
    }

    public virtual void AfterChange() {}
}
