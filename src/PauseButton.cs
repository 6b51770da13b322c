/*
 * Picks the pause button's sprites from the chosen table: the air set for Cosmos, the other set
 * otherwise, showing the up sprite and handing both to Buttons.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    public Sprite airUp;
    public Sprite airDown;
    public Sprite notAirUp;
    public Sprite notAirDown;

    private void Start()
    {
        if (Settings.table == Settings.Table.Cosmos)
        {
            GetComponent<SpriteRenderer>().sprite = airUp;
            GetComponent<Buttons>().down = airDown;
            GetComponent<Buttons>().up = airUp;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = notAirUp;
            GetComponent<Buttons>().down = notAirDown;
            GetComponent<Buttons>().up = notAirUp;
        }
    }
}
