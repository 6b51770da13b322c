using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pager over the championship's blocks: one page per entry of steps, each named by its stage,
/// shown by a row of dots with the current page marked.
/// </summary>
public class ScrollRectCS : MonoBehaviour
{
    public List<GameObject> groups = new List<GameObject>();
    public List<string> steps = new List<string>();

    /// <summary>
    /// One dot per possible page, in page order; those past the last page are hidden.
    /// </summary>
    public List<GameObject> dots = new List<GameObject>();
    public Sprite dot;
    public Sprite currentDot;
    public TextMesh stageText;
    public int current;

    /// <summary>
    /// A press and release farther apart sideways than this share of the screen width is a swipe;
    /// a shorter one is a tap.
    /// </summary>
    private const float SWIPE = 0.1f;
    private Vector2 pressed;

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                pressed = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                Swipe(touch.position.x - pressed.x);
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            pressed = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Swipe(Input.mousePosition.x - pressed.x);
        }
    }

    /// <summary>
    /// A swipe to the left shows the next page, to the right the previous one, up to the first and
    /// the last page. The blocks' holder moves so that the page's first block stands where the first
    /// group table stands on page 0.
    /// </summary>
    private void Swipe(float distance)
    {
        int page = current + (distance < 0 ? 1 : -1);
        if (Mathf.Abs(distance) < Screen.width * SWIPE || page < 0 || page >= steps.Count)
        {
            return;
        }
        groups[0].transform.parent.localPosition += new Vector3(Block(current).localPosition.x - Block(page).localPosition.x, 0, 0);
        current = page;
        UpdateDots();
    }

    private Transform Block(int page)
    {
        return page == 0 ? FindObjectOfType<Championship>().groups[0].transform : groups[page - 1].transform;
    }

    public void UpdateDots()
    {
        for (int i = 0; i < dots.Count; i++)
        {
            dots[i].SetActive(i < steps.Count);
            dots[i].GetComponent<SpriteRenderer>().sprite = (i == current) ? currentDot : dot;
        }
        stageText.text = steps[current];
    }
}
