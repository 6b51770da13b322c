/*
 * Patrols the bot between x limits of plus and minus ReturnIdleState.xBound. On each landing it
 * re-arms hitting, snaps the target to the nearer limit at the current height and picks at random
 * a straight sweep or one with a cosine or sine bob. Every step moves the target and then runs the
 * base hit check and steering.
 */
using System;
using UnityEngine;

public class IdleState : BaseState
{
    private enum TypeOfIdleState
    {
        Cos, Sin, Line
    }

    private Vector2 _localPosition;
    private float _speed = 7f;
    private float _amplitude = 0.5f;
    private float _period = 1f;
    private bool plus = true;
    private float _degrees;
    private TypeOfIdleState _currentState;

    public IdleState(BotFSM fsm) : base(fsm)
    {}

    public override void UpdateState()
    {
        Move();
    }

    public override void PrepareChangeState()
    {
        BotFSM.bot.hit = true;
        _localPosition = BotFSM.bot.position;
        // Random.Range with integers excludes the upper bound, so each of the three patterns has
        // an equal chance.
        _currentState = (TypeOfIdleState)UnityEngine.Random.Range(0, Enum.GetValues(typeof(TypeOfIdleState)).Length);
        SetStartPoint();
    }

    public override void Move()
    {
        switch (_currentState)
        {
            case TypeOfIdleState.Cos:
            case TypeOfIdleState.Sin:
                TrigonometricIdle();
                break;
            case TypeOfIdleState.Line:
                LinearIdle();
                break;
        }
        base.Move();
    }

    private void TrigonometricIdle()
    {
        float dt = Time.deltaTime;

        // The direction flips only at or past a limit; starting at -3.6, plus turns true and x
        // grows at 7 units a second.
        if (_localPosition.x <= -ReturnIdleState.xBound) plus = true;
        if (_localPosition.x >= ReturnIdleState.xBound) plus = false;
        _localPosition.x = plus ? _localPosition.x + dt * _speed : _localPosition.x - dt * _speed;

        float angleSpeed = 360 / _period;
        // A period of 1 gives one full wave a second; Repeat keeps the phase within 0 to 360, and
        // it carries over between visits.
        _degrees = Mathf.Repeat(_degrees + dt * angleSpeed, 360);
        float radians = _degrees * Mathf.Deg2Rad;
        // The bob offsets y by up to 0.5 either way from the patrol line.
        Vector2 idlePosition = new Vector2(0, _amplitude * (_currentState.Equals(TypeOfIdleState.Cos) ? Mathf.Cos(radians) : Mathf.Sin(radians)));

        BotFSM.bot.position = _localPosition + idlePosition;
    }

    private void LinearIdle()
    {
        float dt = Time.deltaTime;

        if (_localPosition.x <= -ReturnIdleState.xBound) plus = true;
        if (_localPosition.x >= ReturnIdleState.xBound) plus = false;
        _localPosition.x = plus ? _localPosition.x + dt * _speed : _localPosition.x - dt * _speed;

        BotFSM.bot.position = _localPosition;
    }

    private void SetStartPoint()
    {
        Vector2 leftPosition = new Vector2(-ReturnIdleState.xBound, BotFSM.bot.position.y);
        Vector2 rightPosition = new Vector2(ReturnIdleState.xBound, BotFSM.bot.position.y);

        if (Vector2.Distance(BotFSM.bot.position, leftPosition) < Vector2.Distance(BotFSM.bot.position, rightPosition))
            BotFSM.bot.position = _localPosition = new Vector2(-ReturnIdleState.xBound, _localPosition.y);
        else
            BotFSM.bot.position = _localPosition = new Vector2(ReturnIdleState.xBound, _localPosition.y);
    }
}
