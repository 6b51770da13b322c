/*
 * Shows the sprite at the index of the selected table's enum value.
 */
using UnityEngine;

public class SpriteChange : MonoBehaviour
{
    public Sprite[] sprites;
    private void Awake()
    {
        GetComponent<SpriteRenderer>().sprite = sprites[(int) Settings.table];
    }
}
