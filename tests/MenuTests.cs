/*
 * Checks the splash timer and the main-menu handler: defaults written on first start, sound state
 * restored on reopening, the sound toggle and its saved pref, reset, the Escape warning panel,
 * quitting, and that Play and More Games do nothing while the warning is open. Menu opens the
 * scene and runs Start, so reopening it is how these tests check what the menu reads back from
 * prefs. Printed captures console output, which is where the OpenURL call shows.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static MainMenuBttn_Click Menu()
    {
        Play.Open("MainMenu");
        return Play.Find<MainMenuBttn_Click>();
    }

    /// <summary>
    /// Captures what act writes to the console and returns it as one string.
    /// </summary>
    static string Printed(Action act)
    {
        TextWriter was = Console.Out;
        StringWriter into = new StringWriter();
        Console.SetOut(into);
        // Console.Out is put back in finally so a failing act cannot leave the capture in place
        // for later tests.
        try { act(); } finally { Console.SetOut(was); }
        return into.ToString();
    }

    [Fact]
    public void SplashOpensMainMenuAfterThreeAndAHalfSeconds()
    {
        Play.Fresh();
        Scenes.Load("Splash");
        // The splash moves on between 3.4 and 3.6 seconds.
        Scenes.Run(3.4f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Scenes.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FirstStartWritesDefaultsAndSetsVolumeAndSoundSprite()
    {
        Play.Fresh();
        MainMenuBttn_Click menu = Menu();
        // With empty prefs, Start writes bow 1 and avatar 1 as owned and selected, sound on as 0,
        // volume 0.5 and the SoundOn sprite.
        Assert.Equal(new[] { 1, 1, 1, 1, 0 }, new[] { "car", "car1", "AVATAR", "avatar1", "soundOnOff" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(0.5f, menu.GetComponent<AudioSource>().volume);
        Assert.Equal("SoundOn", menu.soudnBttn.overrideSprite.name);
    }

    [Fact]
    public void StartResumesAudioOnlyWhenSoundWasLeftOn()
    {
        Play.Fresh();
        // Toggling saves soundOnOff as 1; reopening the menu reads it back, pauses audio, shows
        // SoundOff and applies the saved VolumeLevel of 0.2.
        Menu().soundOnOff();
        PlayerPrefs.SetFloat("VolumeLevel", 0.2f);
        Assert.Equal("SoundOff", Menu().soudnBttn.overrideSprite.name);
        Assert.True(AudioListener.pause);
        Assert.Equal(0.2f, Play.Find<AudioSource>().volume);
        // Saving 0 and reopening resumes audio.
        PlayerPrefs.SetInt("soundOnOff", 0);
        Assert.Equal("SoundOn", Menu().soudnBttn.overrideSprite.name);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void SoundButtonTogglesPauseSpriteAndPref()
    {
        Play.Fresh();
        MainMenuBttn_Click menu = Menu();
        menu.soundOnOff();
        Assert.True(AudioListener.pause);
        Assert.Equal("SoundOff", menu.soudnBttn.overrideSprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("soundOnOff"));
        menu.soundOnOff();
        Assert.False(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
    }

    [Fact]
    public void ResetWipesPrefsAndWritesDefaultsAgain()
    {
        Play.Fresh();
        MainMenuBttn_Click menu = Menu();
        PlayerPrefs.SetInt("Coin", 500);
        PlayerPrefs.SetInt("car", 3);
        // Reset clears Coin to 0 and writes bow 1 back as the default.
        menu.resetGame();
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
    }

    [Fact]
    public void EscapeTogglesWarningCancelClosesItQuitQuits()
    {
        Play.Fresh();
        MainMenuBttn_Click menu = Menu();
        // Each Escape press flips the warning panel, so two presses leave it closed again.
        Input.Press(KeyCode.Escape);
        Engine.Frame(Scenes.Step);
        Assert.True(menu.warning_panel.activeSelf);
        Input.Press(KeyCode.Escape);
        Engine.Frame(Scenes.Step);
        Assert.False(menu.warning_panel.activeSelf);
        menu.warning_panel.SetActive(true);
        menu.warning_cancel();
        Assert.False(menu.warning_panel.activeSelf);
        bool quit = false;
        Action onQuit = () => quit = true;
        // The quitting handler is removed straight after so it cannot affect later tests.
        Application.quitting += onQuit;
        menu.Quit_app();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void PlayAndMoreGamesAreIgnoredWhileWarningIsOpen()
    {
        Play.Fresh();
        MainMenuBttn_Click menu = Menu();
        menu.warning_panel.SetActive(true);
        // With the warning open, neither handler prints anything and the scene stays MainMenu even
        // after a frame.
        Assert.Equal("", Printed(() => { menu.Moregames(); menu.play(); Engine.Frame(Scenes.Step); }));
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        menu.warning_panel.SetActive(false);
        // With the panel closed, More Games prints an OpenURL line and Play loads Vehicleselect on
        // the next frame.
        Assert.Contains("OpenURL: https://", Printed(menu.Moregames));
        menu.play();
        Engine.Frame(Scenes.Step);
        Assert.Equal("Vehicleselect", SceneManager.GetActiveScene().name);
    }
}
