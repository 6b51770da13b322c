/*
 * Turns each tagged object into a touch button. Every instance raycasts on its own each frame. A
 * press on its collider shrinks and fades its "img" and "text" children. A release over the same
 * object runs the action chosen by the GameObject's tag, and a release elsewhere only restores the
 * look. Most actions set static Settings flags and then load a scene or open a popup. The static
 * stop flag silences every instance at once while a popup is open;
 * ApplyGameElements.DestroyPlayersName is one place that clears it.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Popups;
using Assets.Scripts.Shop;

public class Buttons : MonoBehaviour
{
    private Ray ray;
    private RaycastHit raycastHit;
    public Sprite up;
    public Sprite down;
    public Sprite lUp;
    public Sprite lDown;
    /// <summary>
    /// Pressed children shrink to 95% of their original size, so a scale of 1.2 becomes 1.14.
    /// </summary>
    private const float DOWN_SIZE = 0.95f;

    private SpriteRenderer sRenderer;
    /// <summary>
    /// Holds the transform hit on press; a release counts as a click only if it lands on this same
    /// transform.
    /// </summary>
    private Transform prevBtn;

    private bool btn = false;
    /// <summary>
    /// Shared by all instances; while it is true, Update returns before reading any input.
    /// </summary>
    public static bool stop = false;
    /// <summary>
    /// Holds the children's original x scale, captured in Start so the press effect can be undone.
    /// </summary>
    private float scaleText;
    private float scaleImg;

    private void Start()
    {
        sRenderer = GetComponent<SpriteRenderer>();
        // A button without these named children simply skips that part of the effect.
        Transform trChild = transform.FindChild("img");
        if (trChild)
        {
            scaleImg = trChild.localScale.x;
        }
        trChild = transform.FindChild("text");
        if (trChild)
        {
            scaleText = trChild.localScale.x;
        }
    }

    public static void DoVibration()
    {
        if (Settings.vibration)
        {
            Handheld.Vibrate();
        }
    }


    private void MouseDown()
    {
        // There is only a default branch, so every tag gets the same pressed look.
        switch (tag)
        {
            default:
                if (sRenderer)
                {
                    sRenderer.sprite = down;
                }
                Transform trChild = transform.FindChild("img");
                if (trChild)
                {
                    // The y scale also takes the cached x value and z is forced to 1, so a child
                    // with non-uniform scale becomes uniform once pressed.
                    trChild.localScale = new Vector3(scaleImg * DOWN_SIZE, scaleImg * DOWN_SIZE, 1);
                    SpriteRenderer rendCh = trChild.GetComponent<SpriteRenderer>();
                    Color color = rendCh.color;
                    rendCh.color = new Color(color.r, color.g, color.b, 0.8f);
                }
                trChild = transform.FindChild("text");
                if (trChild)
                {
                    trChild.localScale = new Vector3(scaleText * DOWN_SIZE, scaleText * DOWN_SIZE, 1);
                    TextMesh textMesh = trChild.GetComponent<TextMesh>();
                    Color textColor = textMesh.color;
                    textMesh.color = new Color(textColor.r, textColor.g, textColor.b, 0.8f);
                }
                break;
        }
    }
    private void MouseUp()
    {
        // The normal look is restored before the action runs, because many actions leave the scene
        // or open a popup.
        ResetButtons();
        switch (tag)
        {
            case "Championship":
                Settings.vsBot = true;
                // After loading, an initialized championship goes to its home scene; otherwise the
                // Championship scene opens.
                Championship.loadChampionship();
                if (Championship.initialized)
                {
                    Application.LoadLevel("ChampionshipHome");
                }
                else
                {
                    Application.LoadLevel("Championship");
                }
                break;
            case "Championship_Play":
                Settings.maxScore = 3;
                Settings.vsBot = true;
                Settings.championship = true;
                System.Random r = new System.Random();
                System.Array values = System.Enum.GetValues(typeof(Settings.Table));
                // Each value of the Table enum is equally likely to be picked.
                Settings.table = (Settings.Table)values.GetValue(r.Next(values.Length));

                Debug.Log(Championship.currentDifficult.ToString());
                // Maps the championship tier name to a bot difficulty; any other name leaves
                // Settings.difficult unchanged.
                switch (Championship.currentDifficult.ToString())
                {
                    case "Junior":
                        Settings.difficult = Settings.Difficult.Easy;
                        break;
                    case "High":
                        Settings.difficult = Settings.Difficult.Medium;
                        break;
                    case "Elite":
                        Settings.difficult = Settings.Difficult.Hard;
                        break;
                }

                Application.LoadLevel("Game");
                break;

            case "Championship_Junior":
                // Each tier button starts a fresh championship at that tier and opens its home
                // scene.
                Championship.initializeChampionship(Championship.JUNIOR);
                Application.LoadLevel("ChampionshipHome");
                break;

            case "Championship_High":
                Championship.initializeChampionship(Championship.HIGH);
                Application.LoadLevel("ChampionshipHome");
                break;

            case "Championship_Elite":
                Championship.initializeChampionship(Championship.ELITE);
                Application.LoadLevel("ChampionshipHome");
                break;

            case "Menu_Start1":

                Settings.vsBot = true;
                Settings.onGame = true;
                Application.LoadLevel("SettingsOne");
                break;

            case "Menu_Start2":
                Settings.vsBot = false;
                Settings.onGame = true;
                Debug.Log("Currency " + Assets.Scripts.UnitySingleton<Currency>.Instance.CoinsCount);
                // The game loads only if Spend(5) returns true; otherwise input is frozen and the
                // not-enough-money popup opens in its menu context.
                if(Assets.Scripts.UnitySingleton<Currency>.Instance.Spend(5))
                {

                    Assets.Scripts.UnitySingleton<Currency>.Instance.PayForGame(5);
                    Application.LoadLevel("Game");
                } else {
                    stop = true;
                    UnitySingleton<PopupsController>.Instance.Show(PopupType.NotEnoughMoney);
                    NoMoneyPopup.isMenuWindow = true;
                    Debug.Log("Not Enough Money");
                }
                Debug.Log("Currency " + Assets.Scripts.UnitySingleton<Currency>.Instance.CoinsCount);
                
                break;

            case "Menu_Settings":
                // All buttons stay frozen while the settings popup is open.
                stop = true;
                SettingsPopup.isMenuWindow = true;
                UnitySingleton<PopupsController>.Instance.Show(PopupType.Settings);
                break;
            case "Menu_Help":
                AdSDK.ShowFullscreen();
                AdSDK.ShowFullscreen();
                stop = true;
                UnitySingleton<PopupsController>.Instance.Show(PopupType.Help);
                break;

            case "Settings_Back_Button":
                Application.LoadLevel("Menu");
                break;
            case "Settings_Forward_Football":
                Settings.table = Settings.Table.Football;
                Application.LoadLevel("Game");
                break;

            case "Settings_Forward_Button":
                Application.LoadLevel("Game");
                break;
            case "Settings_Forward_Hockey":
                Settings.table = Settings.Table.Hockey;
                Application.LoadLevel("Game");
                break;
            case "Settings_Forward_AirHockey":
                Settings.table = Settings.Table.Cosmos;
                Application.LoadLevel("Game");
                break;
            case "Settings_Change":
                // The value change is handed to a Change component on the same object.
                transform.GetComponent<Change>().ChangeValue();
                break;
            case "Game_Pause_Resume":
                Pause.pause = false;
                break;
            case "Game_Pause_Exit":
                Application.LoadLevel("Menu");
                break;
            case "Game_Pause":
                stop = true;
                // Pause is toggled and both scores are saved before the popup opens.
                Pause.pause = !Pause.pause;
                ResultScore.savedBot = Score.bot;
                ResultScore.savedTop = Score.top;
                UnitySingleton<PopupsController>.Instance.Show(PopupType.Pause);
                // Counts pause presses, and every third press shows a fullscreen ad and resets the
                // counter, so presses 3, 6 and 9 trigger it.
                Settings.pauseInGameCount++;
                if(Settings.pauseInGameCount == 3)
                {
                    AdSDK.ShowFullscreen();
                    Settings.pauseInGameCount = 0;
                }
                break;
            case "Menu_VK":
                // Both social buttons open an external page in the system browser.
                Application.OpenURL("https://vk.com/mirivo");
                break;
            case "Menu_FB":
                Application.OpenURL("https://www.facebook.com/groups/mirivo");
                break;
            case "Menu_Shop":
                stop = true;
                // Marks the shop as opened from the menu rather than from the money popup.
                NoMoneyPopup.isMenuWindow = false;
                ShopPopup.isMenuWindow = true;

                UnitySingleton<PopupsController>.Instance.Show(PopupType.Shop);
                break;
        }
    }
    private void ResetButtons()
    {
        switch (tag)
        {
            default:
                if (sRenderer)
                {
                    sRenderer.sprite = up;
                }
                Transform trChild = transform.FindChild("img");
                if (trChild)
                {
                    trChild.localScale = new Vector3(scaleImg, scaleImg, 1);
                    SpriteRenderer rendCh = trChild.GetComponent<SpriteRenderer>();
                    Color color = rendCh.color;
                    rendCh.color = new Color(color.r, color.g, color.b, 1f);
                }
                trChild = transform.FindChild("text");
                if (trChild)
                {
                    trChild.localScale = new Vector3(scaleText, scaleText, 1);
                    TextMesh textMesh = trChild.GetComponent<TextMesh>();
                    Color textColor = textMesh.color;
                    textMesh.color = new Color(textColor.r, textColor.g, textColor.b, 1f);
                }
                break;
        }
    }

    private void Update()
    {
        if (stop)
            return;

        // Multi-touch is ignored; a single touch is reported by Unity as mouse button 0.
        if (Input.GetMouseButtonDown(0) && Input.touchCount < 2)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Physics.Raycast needs a 3D collider on the button and reaches 100 units.
            if (Physics.Raycast(ray, out raycastHit, 100f) && raycastHit.transform == transform)
            {
                prevBtn = raycastHit.transform;
                MouseDown();
            }
        }
        if (Input.GetMouseButtonUp(0) && Input.touchCount < 2 && prevBtn)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Both checks are needed: the ray must hit the pressed transform, and that transform
            // must be this instance, because every button sees the same release.
            if (Physics.Raycast(ray, out raycastHit, 100f) && prevBtn == raycastHit.transform && prevBtn == transform)
            {
                prevBtn = null;
                MouseUp();
            }
            else
            {
                // A release off the button cancels the press without running any action.
                ResetButtons();
                prevBtn = null;
            }
        }

        // While the finger is held, the pressed look follows it on and off the button without
        // cancelling the press.
        if (Input.GetMouseButton(0) && Input.touchCount < 2 && prevBtn)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out raycastHit, 100f) && prevBtn == raycastHit.transform && prevBtn == transform)
            {
                MouseDown();
            }
            else
            {
                ResetButtons();
            }
        }
    }
}
