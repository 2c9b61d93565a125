using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    private static SettingsMenu OpenSettings()
    {
        // The settings screen is opened from the main menu, so a scene containing MainMenu must be
        // loaded first.
        Get<StartGameScript>("MainMenu").displaySettings();
        Frames(1);
        return Get<SettingsMenu>("Settings");
    }

    [Fact]
    public void MainMenuStartAppliesSavedSettingsOrTheDefaultMusicVolume()
    {
        SceneManager.LoadScene(0);
        Frames(1);
        Assert.True(Scenes.musicMixer.GetFloat(SettingsMenu.volumeCst, out float music));
        Assert.Equal(-25f, music);

        // The gameSaved flag is set along with the values, and the next load is expected to apply
        // every one of them.
        PlayerPrefs.SetInt("gameSaved", 1);
        PlayerPrefs.SetInt(SettingsMenu.qualityLevelCst, 0);
        PlayerPrefs.SetFloat(SettingsMenu.volumeCst, -10f);
        PlayerPrefs.SetFloat(SettingsMenu.FXVolumeCst, -5f);
        PlayerPrefs.SetFloat(SettingsMenu.mainVolumeCst, 0.5f);
        PlayerPrefs.SetInt(SettingsMenu.fullScreenModeCst, 1);
        PlayerPrefs.SetInt(SettingsMenu.resolutionCst, 0);
        SceneManager.LoadScene(0);
        Frames(1);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Scenes.musicMixer.GetFloat(SettingsMenu.volumeCst, out music);
        Scenes.fxMixer.GetFloat(SettingsMenu.FXVolumeCst, out float fx);
        Assert.Equal((-10f, -5f, 0.5f), (music, fx, AudioListener.volume));
        Assert.Equal(FullScreenMode.FullScreenWindow, Screen.fullScreenMode);
        Assert.Equal(1280, Screen.currentResolution.width);
    }

    [Fact]
    public void MainMenuButtonsShowTheirCanvasesAndExitQuits()
    {
        // Each button gets a freshly loaded menu, since pressing one is expected to leave MainMenu
        // unfound.
        foreach ((string button, string canvas) in new[] { ("playGame", "StartGameChoice"), ("displaySettings", "Settings"), ("displayCredits", "Credits") })
        {
            SceneManager.LoadScene(0);
            GameObject.Find("MainMenu").SendMessage(button);
            Assert.Null(GameObject.Find("MainMenu"));
            Assert.NotNull(GameObject.Find(canvas));
        }

        LoadLevel();
        Assert.NotNull(TwitchClient.currentTwitchClient);
        // exit is called on a new StartGameScript and is expected to clear the static
        // currentTwitchClient that was set after LoadLevel.
        new GameObject("Exit").AddComponent<StartGameScript>().exit();
        Assert.Null(TwitchClient.currentTwitchClient);
    }

    [Fact]
    public void StartChoiceStartsWithChatOrSoloAndGoesBack()
    {
        // A channel saved beforehand is expected to prefill the channel field. The typed one is
        // expected to replace it both in PlayerPrefs and on TwitchClient.
        PlayerPrefs.SetString(SettingsMenu.channelNameCst, "saved");
        SceneManager.LoadScene(0);
        Get<StartGameScript>("MainMenu").playGame();
        Frames(1);
        Assert.Equal("saved", Get<TMP_InputField>("ChannelInput").text);
        Get<TMP_InputField>("ChannelInput").text = "typed";
        Get<StartGameChoice>("StartGameChoice").startWithTwitchChat();
        Assert.Equal("typed", PlayerPrefs.GetString(SettingsMenu.channelNameCst));
        Assert.Equal("typed", TwitchClient.channelName);
        Assert.False(TwitchClient.solo);
        Assert.NotNull(GameObject.Find("Player"));

        SceneManager.LoadScene(0);
        Get<StartGameScript>("MainMenu").playGame();
        // backToMenu is tried on a fresh menu, then a solo start follows, where neither the chat
        // UI nor the chat settings tab is expected.
        Get<StartGameChoice>("StartGameChoice").backToMenu();
        Assert.NotNull(GameObject.Find("MainMenu"));
        Assert.Null(GameObject.Find("StartGameChoice"));
        Get<StartGameScript>("MainMenu").playGame();
        Get<StartGameChoice>("StartGameChoice").startSolo();
        Frames(1);
        Assert.True(TwitchClient.solo);
        Assert.Null(GameObject.Find("ChatUI"));
        Pause.displaySettings();
        Frames(1);
        Assert.Null(GameObject.Find("ChatTab"));
        Assert.NotNull(GameObject.Find("GeneralTab"));
    }

    [Fact]
    public void SettingsAreSavedByOnGUIAndShownAgainByTheNextSettingsScreen()
    {
        SceneManager.LoadScene(0);
        Screen.currentResolution = new Resolution { width = 1600, height = 900 };
        SettingsMenu settings = OpenSettings();
        TMP_Dropdown resolution = Get<TMP_Dropdown>("Resolution");
        Assert.Equal(new List<string> { "1280 x 720", "1600 x 900", "1920 x 1080" }, resolution.options);
        Assert.Equal(1, resolution.value);

        settings.setMainVolume(0.3f);
        settings.setVolumeFX(-4f);
        settings.setVolumeMusic(-12f);
        settings.setQuality(1);
        // setFullScreenMode and setResolution are static, so they are called on the type.
        // Resolution index 2 is 1920 x 1080, the width checked at the end.
        SettingsMenu.setFullScreenMode(2);
        resolution.value = 2;
        SettingsMenu.setResolution(2);
        // This frame is where OnGUI is expected to save the values, which the reload and reopen
        // below read back.
        Frames(1);

        SceneManager.LoadScene(0);
        Frames(1);
        OpenSettings();
        Assert.Equal((0.3f, -4f, -12f), (Get<Slider>("MainVolume").value, Get<Slider>("FXVolume").value, Get<Slider>("MusicVolume").value));
        Assert.Equal((1, 2, 2), (Get<TMP_Dropdown>("Quality").value, Get<TMP_Dropdown>("ScreenMode").value, Get<TMP_Dropdown>("Resolution").value));
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.Equal(1920, Screen.currentResolution.width);
    }

    [Fact]
    public void SettingsTabsColourTheActiveOneAndHideSettingsGoesBack()
    {
        SceneManager.LoadScene(0);
        SettingsMenu settings = OpenSettings();
        settings.displayChatIrcOptPanel();
        Assert.NotNull(GameObject.Find("ChatPanel"));
        Assert.Null(GameObject.Find("GeneralPanel"));
        Assert.Equal(settings.unactiveColor, Get<Image>("GeneralTab").color);
        settings.displayGeneralPanel();
        Assert.Null(GameObject.Find("ChatPanel"));
        Assert.Equal(settings.activeColor, Get<Image>("GeneralTab").color);
        Assert.Equal(settings.unactiveColor, Get<Image>("ChatTab").color);
        settings.displayChatIrcOptPanel();
        Assert.Equal(settings.activeColor, Get<Image>("ChatTab").color);

        // hideSettings is expected to return to the main menu, because these settings were opened
        // from it.
        settings.hideSettings();
        Assert.Null(GameObject.Find("Settings"));
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void PauseMenuButtonsShowTheirCanvasesAndContinueHidesThemAll()
    {
        LoadLevel();
        Pause.displayPauseMenu();
        // Opening the pause menu frees and shows the cursor. continuePlay must lock and hide it
        // again while closing every pause screen, the leave confirmation included.
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Pause.displaySettings();
        Assert.NotNull(GameObject.Find("Settings"));
        Assert.Null(GameObject.Find("PauseMenu"));
        Pause.backToMainMenu();
        Assert.NotNull(GameObject.Find("ConfirmLeave"));

        Pause.continuePlay();
        Assert.Null(GameObject.Find("Settings"));
        Assert.Null(GameObject.Find("ConfirmLeave"));
        Assert.False(Pause.gamePaused);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void HudShowsTheRunTimeDeathsAndFps()
    {
        LoadLevel();
        Frames(100, 0.02f);
        Frames(1, 0.03f);
        Assert.Equal("48", Get<Text>("Fps").text);
        // 3723 s is 1 h 2 min 3 s, the text that both the HUD timer and EndChrono must show. Trim
        // makes any spaces around the timer text irrelevant.
        UIManager.currentTime = 3723f;
        UIManager.death = 2;
        Frames(1, 0.25f);
        Assert.Equal("01h 02m 03s", Get<Text>("Timer").text.Trim());
        Assert.Equal("250ms", Get<Text>("TimerMs").text);
        Assert.Equal("2 death(s)", Get<Text>("Deaths").text);
        Assert.Equal("01h 02m 03s", Get<TextMeshPro>("EndChrono").text);
    }
}
