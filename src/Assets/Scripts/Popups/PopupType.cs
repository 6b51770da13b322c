/*
 * Lists every popup the game can show; values are passed to the popups controller's Show to pick
 * one.
 */
using Assets.Scripts.UI.Popups;
using UnityEngine;

namespace Assets.Scripts.Popups
{
    enum PopupType
    {
        NotEnoughMoney, NoConnection, NoVideos, OnePlayerWin, OnePlayerLose, Pause, Settings, Shop, FreeCoins, Bits,
        Bgs, Pucks, TwoPlayersWin, TwoPlayersLose, Exit, Help, Championship, ExitChampionship, OnePlayerDraw, TwoPlayersDraw,
        PlayersPopup, SearchPopup
    }
}
