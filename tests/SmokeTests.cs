using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void ScenesBuild()
    {
        Kit.Fresh();
        foreach (var s in new[] { "Menu", "Game", "SettingsOne", "Championship", "ChampionshipHome", "Profile" })
        {
            Kit.Load(s);
            EngineHost.Frames(3);
            Assert.Equal(s, Application.loadedLevelName);
        }
    }
}
