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
