/*
 * Tests for scenes 0 and 2 that drive the game through the Game and Engine helpers by loading a
 * scene, waiting, clicking named buttons or setting sliders, then checking active objects, counted
 * log and sound entries, the current scene index, Time.timeScale and saved PlayerPrefs. Several
 * tests set Time.timeScale to 0 first, so the delays they expect must still pass with game time
 * frozen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 0, the menu, and scene 2, the intro.</summary>
public class MenuTests
{
    [Fact]
    public void SplashPlaysItsClipThenShowsTheMenuTwoSecondsBeforeItEnds()
    {
        Game.Load(0);
        GameObject menu = Game.Find<MenuButtons>(true).gameObject;
        Assert.False(menu.activeSelf);
        Game.Wait(0.5f);
        Assert.Equal(1, Game.Count("sound: splash (Splash)"));
        // The menu must turn active within 3 more seconds, which the test name ties to two seconds
        // before the splash clip ends.
        Game.TurnsTrueAfter(3, () => menu.activeSelf);
    }

    [Fact]
    public void PlayLoadsTheIntroAndQuitQuitsAfterTwoRealSeconds()
    {
        Game.Load(0);
        Game.Wait(4);
        // With time frozen, Play has to restore timeScale to 1 itself, or the intro would start
        // paused.
        Time.timeScale = 0;
        Game.Click("Play");
        Assert.Equal(1, Time.timeScale);
        // The scene index is checked only after one frame, so the load lands on the next frame.
        Engine.Frame();
        Assert.Equal(2, Engine.Scene);

        Game.Load(0);
        Game.Wait(4);
        Time.timeScale = 0;
        Game.Click("Quit");
        // Quit still happens after 2 seconds with timeScale 0, so its delay must count unscaled
        // time.
        Game.TurnsTrueAfter(2, () => Engine.Quitting);
    }

    [Fact]
    public void SettingsLoadThePrefsAndSetTheMixerScreenAndMouse()
    {
        Engine.Reset();
        // Only the Radio pref is stored, so the other settings show their defaults: master 0.5,
        // fullscreen index 0 and mouse 25.
        PlayerPrefs.SetFloat("Radio", 0.1f);
        Scenes.Start(0, Scenes.DefaultSeed);
        Settings settings = Game.Find<Settings>();
        Assert.Equal((0.5f, 0.1f, 0, 25f), (settings.masterVol.value, settings.radioVol.value, settings.fullscreen.value, settings.mouseS.value));
        settings.master.GetFloat("Radio Vol", out float radio);
        // Radio at 0.1 gives -20 dB and master at 1 gives 0 dB, both in line with 20·log10(value).
        Assert.Equal(-20, radio, 3);

        Game.Wait(4);
        GameObject.Find("Master Volume").GetComponent<Slider>().value = 1;
        settings.master.GetFloat("Master Vol", out float master);
        Assert.Equal((0f, 1f), (master, PlayerPrefs.GetFloat("Master")));
        // Dropdown index 2 means windowed and is saved under the "Windowed" key, while index 0
        // means exclusive fullscreen.
        settings.fullscreen.value = 2;
        Assert.Equal((FullScreenMode.Windowed, 2), (Screen.fullScreenMode, PlayerPrefs.GetInt("Windowed")));
        settings.fullscreen.value = 0;
        Assert.Equal(FullScreenMode.ExclusiveFullScreen, Screen.fullScreenMode);
        GameObject.Find("Mouse Sensitivity").GetComponent<Slider>().value = 60;
        Assert.Equal(60, PlayerPrefs.GetFloat("Mouse"));
    }

    [Fact]
    public void IntroLoadsTheLevelAfterThirteenRealSeconds()
    {
        Engine.Reset();
        Time.timeScale = 0;
        Scenes.Start(2, Scenes.DefaultSeed);
        // Even with timeScale 0, scene 2 must move on to scene 1 after 13 seconds.
        Game.SceneChangesAfter(13, 2, 1);
    }

    [Fact]
    public void IntroDrawOfFiveLeadsToTheCrypticScreen()
    {
        // With 1 as the second argument, the intro logs a draw of 5, and that draw leads to scene
        // 4 instead of scene 1.
        Game.Load(2, 1);
        Assert.Equal(1, Game.Count("log: 5"));
        Game.Wait(13.1f);
        Assert.Equal(4, Engine.Scene);
    }
}
