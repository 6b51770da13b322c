/*
 * Drags a mallet with a single finger inside a rectangle. A touch that begins over the content
 * collider is claimed by its fingerId, and its moves set a target position. Every unpaused frame
 * clamps that target so the circle stays inside the box collider's size around content's position.
 * FixedUpdate then moves the rigidbody there. The top mallet is disabled in games against the bot.
 */
using Assets.Scripts;
using UnityEngine;

public class CoverMouse : MonoBehaviour
{
    public GameObject content;
    private Vector2 position;
    /// <summary>
    /// Captured once in Start from content's position and the collider's unscaled size, so later
    /// moves or scaling of content are not reflected in the bounds.
    /// </summary>
    private Vector2 center;
    private Vector2 size;
    public bool top = false;

    private float radius;

    /// <summary>
    /// fingerId that owns this mallet, or -1 when it is free; only one finger is followed at a
    /// time.
    /// </summary>
    private int myTouch;


    public void SetPosition(Vector2 vector)
    {
        position = vector;
    }

    void Start()
    {
        myTouch = -1;
        center = new Vector2(content.transform.position.x, content.transform.position.y);
        BoxCollider2D collider = content.GetComponent<BoxCollider2D>();
        size = collider.size;
        position = transform.position;
        radius = GetComponent<CircleCollider2D>().radius;
        if (Settings.vsBot && top)
        {
            enabled = false;
        }
    }

    void Update()
    {
        foreach(Touch touch in Input.touches)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    if (myTouch == -1)
                    {
                        Ray ray = Camera.main.ScreenPointToRay(touch.position);
                        // Any 3D collider under the finger makes the whole Update return, which
                        // also skips the clamp for this frame.
                        if (Physics.Raycast(ray))
                        {
                            return;
                        }
                        Vector2 origin = new Vector2(ray.origin.x, ray.origin.y);
                        Vector2 direction = new Vector2(ray.direction.x, ray.direction.y);
                        RaycastHit2D[] hits = Physics2D.RaycastAll(origin, direction);

                        foreach (RaycastHit2D hit in hits)
                        {
                            if (hit.collider != null)
                            {
                                if (hit.transform.gameObject == content)
                                {
                                    myTouch = touch.fingerId;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    if (touch.fingerId == myTouch)
                    {
                        myTouch = -1;
                    }
                    break;

                // Moved and Stationary touches land here. While the game is paused, the return
                // stops the remaining touches this frame.
                default:
                    if (Pause.pause) return;
                    if (touch.fingerId == myTouch)
                    {
                        position = Camera.main.ScreenToWorldPoint(touch.position);
                    }
                    break;
            }
        }
        if (Pause.pause) return;
        CheckBounds();
    }

    /// <summary>
    /// Clamps each axis to center plus or minus (size/2 minus radius). For example, center.x 0,
    /// size.x 6 and radius 0.5 keep x within -2.5 to 2.5.
    /// </summary>
    void CheckBounds()
    {
        if (position.x > center.x + size.x / 2 - radius)
        {
            position.x = center.x + size.x / 2 - radius;
        }
        if (position.x < center.x - size.x / 2 + radius)
        {
            position.x = center.x - size.x / 2 + radius;
        }
        if (position.y > center.y + size.y / 2 - radius)
        {
            position.y = center.y + size.y / 2 - radius;
        }
        if (position.y < center.y - size.y / 2 + radius)
        {
            position.y = center.y - size.y / 2 + radius;
        }
    }

    /// <summary>
    /// Moving through the rigidbody in the physics step lets the mallet collide with the puck.
    /// </summary>
    void FixedUpdate()
    {
        if (Pause.pause) return;
        GetComponent<Rigidbody2D>().MovePosition(position);
    }

}
