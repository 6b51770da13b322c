/*
 * The shop menu shows the coin count and loads a scene for each button. Back returns to the Menu
 * scene only when the static isMenuWindow flag is true; otherwise the press does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

public class ShopUI : MonoBehaviour
{
    public Text coinsText;
    public static bool isMenuWindow;

    void Awake()
    {
        coinsText.text = UnitySingleton<Currency>.Instance.CoinsCount.ToString();
    }

    public void OnBackBtnClick()
    {
        Debug.Log("isMenuWindow " + isMenuWindow);
        if (isMenuWindow)
        {
            Application.LoadLevel("Menu");
        }
    }

    public void OnFreeCoinsBtnClick()
    {
        Application.LoadLevel("FreeCoins");
    }

    public void OnLocationsBtnClick()
    {
        Application.LoadLevel("Locations");
    }

    public void OnBitsBtnClick()
    {
        Application.LoadLevel("Bits");
    }

    public void OnPuckBtnClick()
    {
              Application.LoadLevel("Pucks");
    }
}
