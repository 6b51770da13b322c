using UnityEngine;

/// <summary>
/// The one-on-one rival found by the search popup, shown by the players popup.
/// </summary>
static class PlayerNames
{
	public static string rival;
}
