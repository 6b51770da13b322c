/*
 * Sets up a match scene from the saved shop choices and mode flags. Start marks the game as
 * running, loads the background, puck and bit sprites from Resources, shows the players popup when
 * playing the bot, and hides the pause button in oneByOne mode. The static DestroyPlayersName
 * closes that popup and unfreezes input.
 */
using Assets.Scripts.Popups;
using Assets.Scripts.Shop.Bits;
using Assets.Scripts.Shop.Locations;
using Assets.Scripts.Shop.Pucks;
using UnityEngine;

namespace Assets.Scripts
{
    internal class ApplyGameElements : MonoBehaviour
    {
        public SpriteRenderer bgImg;
        public SpriteRenderer puckImg;
        public SpriteRenderer playerBitImg;
        public SpriteRenderer botBitImg;
        public TextMesh topScoreText;
        public TextMesh botScoreText;
        public GameObject pauseButton;

        private void Start()
        {
            // The flag stays true only while this object lives, because OnDestroy resets it.
            Settings.onGame = true;
            ApplyBgSprite();
            ApplyPuckSprite();
            ApplyBitsSprites();
            if (Settings.vsBot)
            {
                // The method is called by name, so renaming ShowPlayersName breaks this without a
                // compile error.
                Invoke("ShowPlayersName", 0f);
            }
            if (Settings.oneByOne)
            {
                pauseButton.SetActive(false);
            }
            else
            {
                pauseButton.SetActive(true);
            }
        }

        private void OnDestroy()
        {
            Settings.onGame = false;
        }

        private void ShowPlayersName()
        {
            if (!Pause.pause)
            {
                UnitySingleton<Popups.PopupsController>.Instance.Show(Popups.PopupType.PlayersPopup);
            }
        }

        public static void DestroyPlayersName()
        {
            UnitySingleton<Popups.PopupsController>.Instance.Close();
            // Clearing both flags lets the game and every Buttons instance react to input again.
            Pause.pause = false;
            Buttons.stop = false;
        }

        private void ApplyBgSprite()
        {
            LocationsInfo activeBg = UnitySingleton<LocationsStorage>.Instance.ActiveBg;
            LocationsInfoList list = UnitySingleton<LocationsStorage>.Instance.GetBgsList();

            // In oneByOne mode the player's own choice is ignored and the first background in the
            // list is always used.
            bgImg.sprite = Settings.oneByOne ? Resources.Load<Sprite>(list.bgList[0].Path) : Resources.Load<Sprite>(activeBg.Path);
        }

        private void ApplyPuckSprite()
        {
            PuckInfo activePuck = UnitySingleton<PuckStorage>.Instance.ActivePuck;
            PuckInfoList list = UnitySingleton<PuckStorage>.Instance.GetPuckList();
            // The puck follows the same rule: the first list entry in oneByOne mode, otherwise the
            // active puck.
            puckImg.sprite = Settings.oneByOne ? Resources.Load<Sprite>(list.puckList[0].Path) : Resources.Load<Sprite>(activePuck.Path);
        }

        private void ApplyBitsSprites()
        {
            BitsInfo activeBit = UnitySingleton<BitsStorage>.Instance.ActiveBit;
            // Against the bot, the player keeps the active bit and the bot gets a random one, from
            // ChooseAllRandomBit in oneByOne mode or ChooseRandomBit otherwise.
            if (Settings.vsBot)
            {
                playerBitImg.sprite = Resources.Load<Sprite>(activeBit.Path);
                BitsInfo enemyBitInfo = Settings.oneByOne ? UnitySingleton<BitsStorage>.Instance.ChooseAllRandomBit() : UnitySingleton<BitsStorage>.Instance.ChooseRandomBit();
                botBitImg.sprite = Resources.Load<Sprite>(enemyBitInfo.Path);
            }
            else
            {
                // Two human players get the first and second list entries.
                var list = UnitySingleton<BitsStorage>.Instance.GetBitsList();
                playerBitImg.sprite = Resources.Load<Sprite>(list.bitList[0].Path);
                botBitImg.sprite = Resources.Load<Sprite>(list.bitList[1].Path);
            }
        }

        private Color ConvertColors(string colorText)
        {
            // Reads three two-digit hex pairs, so "FF8000" gives red 255, green 128 and blue 0,
            // with alpha fixed at 255.
            byte red = byte.Parse(colorText.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte green = byte.Parse(colorText.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte blue = byte.Parse(colorText.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            return new Color32(red, green, blue, 255);
        }
    }
}
