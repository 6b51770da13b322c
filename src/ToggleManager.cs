/*
 * Marks one button of a group as selected by giving it the down sprite and giving the rest the up
 * sprite. At Awake, the selected slot comes from a setting chosen by the GameObject's tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleManager : MonoBehaviour
{
    public Button[] buttons;
    public Sprite up, down;
    SpriteState stateUp, stateDown;

	void Awake () 
    {
        stateUp = new SpriteState();
        stateUp.highlightedSprite = up;
        stateUp.pressedSprite = down;

        stateDown = new SpriteState();
        stateDown.highlightedSprite = down;
        stateDown.pressedSprite = down;

        // Slots are 1-based. An unknown tag selects the first button; vibration on selects slot 1
        // and off selects slot 2.
        int index = 1;
        
        switch (tag)
        {
            case "Difficult":
                index = (int)Settings.difficult + 1;
                break;
            case "Table":
                index = (int)Settings.table + 1;
                break;
            case "Speed":
                index = (int)Settings.speed + 1;
                break;
            case "Vibro":
                index = Settings.vibration ? 1 : 2;
                break;
            default:
                break;
        }
        SetGraph(index);
	}

    /// <summary>
    /// Button i is selected when i + 1 equals index, so index 3 selects buttons[2]. An index
    /// outside 1 to Length leaves every button up. This method relies on the sprite states built in
    /// Awake.
    /// </summary>
    public void SetGraph(int index)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i + 1 == index)
            {
                buttons[i].image.sprite = down;
                buttons[i].spriteState = stateDown;
            }
            else
            {
                buttons[i].image.sprite = up;
                buttons[i].spriteState = stateUp;
            }
        }
    }

}
