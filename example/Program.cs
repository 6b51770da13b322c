// The start: plays the engine's part for the first scene and the menu, and no more.
using System;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        EngineHost.EchoLog = true;
        // The Menu scene's objects are made by this callback whenever a scene named Menu is
        // loaded.
        EngineHost.RegisterScene("Menu", () =>
        {
            new GameObject("MenuButtons").AddComponent<MenuButtons>();
            var ui = new GameObject("MenuUI").AddComponent<MenuUI>();
            // The MenuUI's image and text fields are filled by hand here, as a scene would set
            // them.
            ui.experienceBar = new GameObject("bar").AddComponent<Image>();
            ui.experienceText = new GameObject("xp").AddComponent<Text>();
            ui.usernameText = new GameObject("name").AddComponent<Text>();
        });
        EngineHost.Build(() =>
        {
            new GameObject("Splash").AddComponent<SplashScreen>();
            new GameObject("AdSDK").AddComponent<AdSDK>();
            new GameObject("GameService").AddComponent<GameService>();
            var music = new GameObject("Music");
            music.AddComponent<MusicMangerSingletone>().audioSource = music.AddComponent<AudioSource>();
        });
        // Frames run until the Menu scene is loaded, at most 100 of them, so the run ends even if
        // it never loads.
        for (int i = 0; i < 100 && Application.loadedLevelName != "Menu"; i++)
            EngineHost.Frame();
        // One more frame lets the freshly loaded menu objects run before they are read.
        EngineHost.Frame();
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        Console.WriteLine("Player: " + UnityEngine.Object.FindObjectOfType<MenuUI>().usernameText.text);
        Console.WriteLine("Coins: " + Currency.Instance.CoinsCount);
    }
}
