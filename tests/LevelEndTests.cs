/*
 * Checks how a level ends. After 150 seconds the game over panel appears once, with time stopped
 * and one interstitial shown, and its buttons retry the level or return to the menu. Killing the
 * whole first wave shows the level up panel and saves the next level number.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class LevelEndTests : GameTest
{
    [Fact]
    public void GameOverShowsOnceAndItsButtonsWork()
    {
        Play();
        var sound = Find<AudioSource>("GamePlayController");
        Run("wait 150");
        Assert.NotNull(Find("GameOverPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, InterstitialAd.shown);
        Assert.Equal(new[] { "GateClosing" }, sound.played.ConvertAll(clip => clip.name));
        Run("click RetryLevelButton", "wait 0.1");
        Assert.Null(Find("GameOverPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Bar(1));

        PlayerPrefs.SetInt("Sound", 0);
        sound = Find<AudioSource>("GamePlayController");
        // With the sound pref off, this damage must make no sound from the controller.
        Send("GamePlayController", "Player3Damaged", 100f);
        Run("wait 0.1");
        Assert.Empty(sound.played);
        Run("click MainMenuFromLosePanel");
        Assert.Equal(0, Application.loadedLevel);
    }

    static void KillWave()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Wave1"))
        {
            enemy.SendMessage("GetDamageOnHead", SendMessageOptions.DontRequireReceiver);
            // Both head and rocket damage go to every Wave1 enemy, so that soldiers and the tank
            // alike are killed.
            enemy.SendMessage("GetDamageByRocket", SendMessageOptions.DontRequireReceiver);
        }
        Run("wait 0.1");
    }

    [Fact]
    public void AKilledWaveSavesTheNextLevel()
    {
        Play();
        Send("Marine_Troop_gun", "GetDamageOnHead");
        Run("wait 0.1");
        Assert.Null(Find("LevelUpPanel"));
        KillWave();
        Assert.NotNull(Find("LevelUpPanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        Run("click NextLevelButton", "wait 0.1");
        Assert.NotNull(Find("Level2"));
        Assert.Equal(300, Find("Player1").transform.position.x);
        Assert.Equal(0, WaveController.TotalSoildersKilled);
        Assert.Null(Find("LevelUpPanel"));

        // When LevelNo is already 5, the saved number is expected to stay at 5 and not go past it.
        Constants.LevelNo = 5;
        KillWave();
        Assert.Equal(5, PlayerPrefs.GetInt("LevelNo"));
        Run("click MainMenuFromLevelUp");
        Assert.Equal(0, Application.loadedLevel);
    }
}
