/*
 * Three menu choices: one player, two players or settings.
 */
using UnityEngine;

public enum Position { One_Player, Two_Players, Settings };
