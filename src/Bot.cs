/*
 * Holds the bot's steering target and the area it may use: the states write position, the body is
 * steered toward it, and each physics step clamps it inside the content box less the bot's radius.
 */
using UnityEngine;

public class Bot : MonoBehaviour
{
    public Transform puck;
    public GameObject content;
    public Vector2 position;
    public float radius;
    [HideInInspector]
    public Vector2 center;
    [HideInInspector]
    public Vector2 size;

    public bool left = true;
    /// <summary>
    /// Armed flag: while set, BaseState.Move may start a hit; it is cleared on entry and set again
    /// by IdleState and HitState.
    /// </summary>
    public bool hit = true;
    /// <summary>
    /// The predicted hit on the bot's goal that Puck last found.
    /// </summary>
    [HideInInspector]
    public RaycastHit2D point;

    /// <summary>
    /// Sets the target, as CoverMouse.SetPosition does; PauseObjects calls it on a reset.
    /// </summary>
    public void SetPosition(Vector2 vector)
    {
        position = vector;
    }


    private void Start()
    {
        position = rigidbody2D.position;
        size = content.GetComponent<BoxCollider2D>().size;
        radius = GetComponent<CircleCollider2D>().radius;
        center = new Vector2(content.transform.position.x, content.transform.position.y);
    }

    private void FixedUpdate()
    {
        CheckBounds();
    }

    private void CheckBounds()
    {
        // With center x 0, width 8 and radius 0.5, x is kept within -3.5 and 3.5.
        if (position.x > center.x + size.x / 2 - radius)
            position.x = center.x + size.x / 2 - radius;
        if (position.x < center.x - size.x / 2 + radius)
            position.x = center.x - size.x / 2 + radius;
        if (position.y > center.y + size.y / 2 - radius)
            position.y = center.y + size.y / 2 - radius;
        if (position.y < center.y - size.y / 2 + radius)
            position.y = center.y - size.y / 2 + radius;
    }
}
