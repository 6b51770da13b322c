using UnityEngine;
namespace AnimationOrTween
{
    /// <summary>
    /// Tween direction.
    /// </summary>

    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

    /// <summary>
    /// Action to perform on the collider the tween is attached to.
    /// </summary>

    public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, IgnoreDisabledState = 2, }

    /// <summary>
    /// Action to perform on the collider the tween is attached to.
    /// </summary>

    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
}
