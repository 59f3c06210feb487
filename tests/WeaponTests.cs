/*
 * Starts play, then checks how many shots kill each troop: one to the gun troop's head, two to the
 * rifle troop's body and three to the rocket troop's legs. The tank survives a rifle shot but dies
 * to the rocket launcher. Zoom then toggles the sniper camera's field of view between 20 and 60,
 * and switching to player two leaves it at 60.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    [Fact]
    public void ShotsKillByHitPartAndZoomToggles()
    {
        Play();
        Run("aim GunHead", "click ShootButton");
        Assert.True(Find<EnemyDamage>("Marine_Troop_gun").KilledStatusOfEnemy);
        Assert.Equal(1, WaveController.TotalSoildersKilled);
        var rifle = Find<EnemyDamage>("Marine_Troop_rifle");
        Run("aim RifleBody", "click ShootButton");
        Assert.False(rifle.KilledStatusOfEnemy);
        Run("click ShootButton");
        Assert.True(rifle.KilledStatusOfEnemy);
        var rocketGunner = Find<EnemyDamage>("Marine_Troop_RocketGun");
        Run("aim RocketLegs", "click ShootButton", "click ShootButton");
        Assert.False(rocketGunner.KilledStatusOfEnemy);
        Run("click ShootButton");
        Assert.True(rocketGunner.KilledStatusOfEnemy);

        var tank = Find<EnemyControllerTank>("Tank");
        Run("aim Tank", "click ShootButton");
        Assert.False(tank.KilledStatusOfEnemy);
        // After the weapon change, Rifle1 is gone and RocketLauncher1 exists. The short wait gives
        // the tank's fire effect time to become active.
        Run("click ChangeWeaponButton", "click ShootButton", "wait 0.1");
        Assert.True(tank.KilledStatusOfEnemy);
        Assert.True(tank.fireOnDestroy.activeSelf);
        Assert.Equal(4, WaveController.TotalSoildersKilled);
        Assert.Null(Find("Rifle1"));
        Assert.NotNull(Find("RocketLauncher1"));

        var camera = Find<Camera>("Sniper1");
        Run("click ZoomButton");
        Assert.Equal(20, camera.fieldOfView);
        Run("click ZoomButton");
        Assert.Equal(60, camera.fieldOfView);
        Run("click ZoomButton", "click Player2Button");
        Assert.Equal(60, camera.fieldOfView);
    }
}
