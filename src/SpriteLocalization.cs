/*
 * At Awake, sets the sprite for the current language, using the numeric value of Settings.language
 * as the index into both arrays. Each array therefore needs an entry for every language. With ui
 * set it fills an Image and a Button; otherwise it fills a SpriteRenderer and a Buttons component.
 */
using UnityEngine;
using UnityEngine.UI;


public class SpriteLocalization : MonoBehaviour
{
    public Sprite[] sprites;
    public Sprite[] downSprites;
    public bool ui = true;

    void Awake()
    {
        if (this.ui)
        {
            GetComponent<Image>().sprite = sprites[(int)Settings.language];
            // An empty downSprites array leaves the button's press sprites unchanged.
            if (downSprites.Length > 0)
            {
                GetComponent<Button>().spriteState = new SpriteState { highlightedSprite = sprites[(int)Settings.language], pressedSprite = downSprites[(int)Settings.language] };
            }
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = sprites[(int)Settings.language];
            if (downSprites.Length > 0)
            {
                Buttons buttons = GetComponent<Buttons>();
                buttons.up = sprites[(int)Settings.language];
                buttons.down = downSprites[(int)Settings.language];
            }
        }
    }
}
