/*
 * Drives the tutorial with scripted UI commands and checks that each action closes the current
 * demo panel and opens the next one. After that, starting the game must store the DontShowTutorial
 * flag and load level 1.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void EachStepOpensTheNext()
    {
        Run("click ShowTutorialButton", "wait 0.5");
        Assert.NotNull(Find("DemoLevel"));
        Assert.Equal(1200, Find("Player1").transform.position.x);
        Run("aim DemoHead", "click ShootButton", "wait 0.1");
        Assert.Null(Find("ShootEnemyPanelDemo"));
        Assert.NotNull(Find("SecondPlayerPanelDemo"));
        Run("click Player2Button");
        Assert.Null(Find("SecondPlayerPanelDemo"));
        Assert.NotNull(Find("ChangeWeaponDemo"));
        Run("click ChangeWeaponButton");
        Assert.Null(Find("ChangeWeaponDemo"));
        Assert.NotNull(Find("ZoomWeaponDemo"));
        Run("click ZoomButton");
        Assert.Null(Find("ZoomWeaponDemo"));
        Run("click StartGameButton", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("DontShowTutorial"));
        // xUnit rounds both values to three decimals before comparing, so 0.2f/0.9f (about 0.222)
        // matches any slider value that rounds to 0.222.
        Assert.Equal(0.2f / 0.9f, Find<UISlider>("LoadingSlider").sliderValue, 3);
        Run("wait 0.5");
        Assert.Equal(1, Application.loadedLevel);
    }
}
