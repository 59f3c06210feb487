/*
 * Checks the main menu scene. The sound buttons replace each other and set the volume of every
 * audio source. Play and the tutorial button pick scene 1 or 2 depending on saved prefs. The
 * character button cycles through four characters, and ad objects are created once and shown or
 * hidden as scenes change.
 */
using System.Linq;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    [Fact]
    public void SoundButtonsSaveThePrefAndMuteTheScene()
    {
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Run("click SoundOnButton");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Null(Find("SoundOnButton"));
        Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(0, source.volume));
        Run("click SoundOffButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Null(Find("SoundOffButton"));
        Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(1, source.volume));
    }

    [Fact]
    public void PlayLoadsTheGameWithTheBarFollowing()
    {
        Run("click PlayButton", "wait 0.1");
        // After 0.1 seconds the progress bar is expected at 0.2 / 0.9, about 0.222, compared to
        // three decimals.
        Assert.Equal(0.2f / 0.9f, Find<UISlider>("ProgressBar").sliderValue, 3);
        Run("wait 0.5");
        Assert.Equal("Game Play Scene", Application.loadedLevelName);
    }

    [Fact]
    public void TutorialAndSavedLevelNumbers()
    {
        Assert.Equal(1, Constants.LevelNo);
        Assert.Equal(1, PlayerPrefs.GetInt("StageNo"));
        // With DontShowTutorial at 0, Play goes to scene 2 instead of 1. The saved LevelNo of 3 is
        // read back into Constants.LevelNo when the menu reloads.
        PlayerPrefs.SetInt("DontShowTutorial", 0);
        PlayerPrefs.SetInt("LevelNo", 3);
        Run("click PlayButton", "wait 0.5");
        Assert.Equal(2, Application.loadedLevel);
        Application.LoadLevel(0);
        Run("wait 0.1");
        Assert.Equal(3, Constants.LevelNo);
        PlayerPrefs.SetInt("DontShowTutorial", 1);
        // The tutorial button leads to scene 2 even when DontShowTutorial is 1.
        Run("click ShowTutorialButton", "wait 0.5");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MoreGamesOpensTheStudioPageAndEscapeQuits()
    {
        Run("click MoreGamesButton");
        Assert.Contains("OpenURL https://apps.example/developer/example-studio", output.ToString());
        Assert.False(Engine.quit);
        Run("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ChangeCyclesTheFourCharacters()
    {
        GameObject[] characters = Find<ChangeCharactor>("Characters").Players;
        // Starting from Character1, four clicks show characters 2, 3 and 4 and then wrap back to
        // 1, with exactly one active each time.
        foreach (int shown in new[] { 2, 3, 4, 1 })
        {
            Run("click ChangeCharacterButton");
            Assert.Equal(new[] { "Character" + shown }, characters.Where(go => go.activeSelf).Select(go => go.name));
        }
    }

    [Fact]
    public void OneBannerShownInTheMenuAndHiddenInPlay()
    {
        Assert.True(BannerView.created.Single().visible);
        Assert.Equal(1, HZInterstitialAd.shown);
        Play();
        Assert.False(BannerView.created.Single().visible);
        Run("click PauseButton", "click MainMenuButton", "wait 0.1");
        // Returning to the menu must not leave a second AdmobBanner. The one banner view becomes
        // visible again, and a second Heyzap interstitial is shown.
        Assert.Single(Object.FindObjectsOfType<AdmobBanner>());
        Assert.True(BannerView.created.Single().visible);
        Assert.Equal(2, HZInterstitialAd.shown);
    }

    [Fact]
    public void OneInterstitialShownWhenLoadedAndLoadedAgain()
    {
        Play();
        Application.LoadLevel(0);
        Run("wait 0.1");
        Assert.Single(Object.FindObjectsOfType<Interstitial>());
        var ads = Object.FindObjectOfType<AdsController>();
        // Two calls show two interstitials, and the last one created is loaded again afterwards.
        ads.showAdmobInter();
        ads.showAdmobInter();
        Assert.Equal(2, InterstitialAd.shown);
        Assert.True(InterstitialAd.created.Last().IsLoaded());
    }
}
