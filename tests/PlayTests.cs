/*
 * Drives the game play scene with clicks, waits, sent messages and single engine steps. It checks
 * what players, soldiers, the tank, rockets, sounds, health bars and pause panels do. Most tests
 * call Play to reach scene 1 from the menu, while others set prefs first or load a scene directly.
 * Timing tests step frame by frame and measure gaps in seconds from Engine.step. Health bars read
 * through Bar show which player was hit and by how much.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests : GameTest
{
    [Fact]
    public void PlayersStandAtTheSavedLevelsPositions()
    {
        // Saving LevelNo 3 and reloading the menu makes Play start on Level3.
        PlayerPrefs.SetInt("LevelNo", 3);
        Application.LoadLevel(0);
        Run("wait 0.1");
        Play();
        for (int i = 1; i <= 4; i++)
        {
            // Player i stands at x = 600 + (i - 1) * 5, so Player4 is at (615, 5, 0). The
            // positions are compared as strings, which rounds them to the printed precision.
            Assert.Equal(new Vector3(600 + (i - 1) * 5, 5, 0).ToString(), Find("Player" + i).transform.position.ToString());
        }
        Assert.Equal(6.6f, Find("Sniper1").transform.position.y, 3);
        Assert.NotNull(Find("Level3"));
        Assert.Null(Find("Level1"));
    }

    [Fact]
    public void APlayerButtonSelectsThatPlayer()
    {
        Play();
        Run("click Player3Button");
        var game = Find<GamePlayController>("GamePlayController");
        // Only the third entry changes in each array, and DisablePlayers is the inverse of the
        // other two.
        Assert.Equal(new[] { false, false, true, false }, game.Players.Select(player => player.activeSelf));
        Assert.Equal(new[] { false, false, true, false }, game.selectedPlayerSprites.Select(sprite => sprite.activeSelf));
        Assert.Equal(new[] { true, true, false, true }, game.DisablePlayers.Select(look => look.activeSelf));
    }

    [Fact]
    public void PauseStopsTimeWithAdsAndItsButtonsWork()
    {
        Play();
        Run("click PauseButton");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PausePanel"));
        Assert.Equal(1, Advertisement.shown);
        Assert.True(BannerView.created.Single().visible);
        // With timeScale at 0, a second of waiting must not move the enemy.
        Vector3 at = Find("Marine_Troop_rifle").transform.position;
        Run("wait 1");
        Assert.Equal(at, Find("Marine_Troop_rifle").transform.position);
        Run("click ResumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PausePanel"));
        Assert.False(BannerView.created.Single().visible);

        var game = Find<GamePlayController>("GamePlayController");
        Run("click PauseButton", "click ReplayButton");
        // Replay reloads scene 1, so the old controller is destroyed and, as a Unity object,
        // converts to false.
        Assert.False(game);
        Assert.Equal(1, Application.loadedLevel);
        Run("wait 0.1", "click PauseButton", "click MainMenuButton");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void SoldiersRunThenAttackOrWander()
    {
        Play();
        var rifle = Find<EnemyController>("Marine_Troop_rifle");
        Assert.InRange(rifle.transform.position.z, 80.5f, 99f);
        // StopShoot stops the attack. From 3 seconds on, the rifle troop is expected to wander
        // within x 0 to 20 and z 70 to 90.
        Run("send ExampleCharacter1 StopShoot", "wait 3");
        Assert.Equal(EnemyController.EnemyType.RandomMove, rifle.enemyType);
        for (int i = 0; i < 20; i++)
        {
            Run("wait 0.5");
            Assert.InRange(rifle.transform.position.x, 0f, 20f);
            Assert.InRange(rifle.transform.position.z, 70f, 90f);
        }
        Assert.Equal("Walking", rifle.animation.playing);

        var players = Find<GamePlayController>("GamePlayController").Players.Select(player => player.GetComponent<EnableEnemyShoot>()).ToArray();
        // One flag is switched off first, to show that StartShoot turns it back on for all four
        // players.
        players[2].shootEnable = false;
        Run("send ExampleCharacter1 StartShoot");
        Assert.All(players, player => Assert.True(player.shootEnable));
        Run("wait 6");
        Assert.Equal(EnemyController.EnemyType.Attacking, rifle.enemyType);
        // Attacking soldiers stop at z 60, compared to whole units, and player 1's bar has gone
        // down.
        Assert.Equal(60, rifle.transform.position.z, 0);
        Assert.True(Bar(1) < 1);
    }

    [Fact]
    public void ShotDamageGoesByShooterAndTarget()
    {
        Play();
        foreach (string shooter in new[] { "Marine_Troop_rifle", "Marine_Troop_gun", "Marine_Troop_RocketGun" })
        {
            Send(shooter, "AttackTarget");
        }
        Assert.NotNull(Find("Rocket(Clone)"));
        // Each of the three shooters leaves a fire effect, and the rocket gunner also leaves a
        // rocket.
        Assert.Equal(3, Engine.Objects.Count(go => go.name == "FireEffect(Clone)"));
        Run("wait 0.05");
        // The three shooters leave bars of 0.997, 0.996 and 0.998 on three different players,
        // while player 4 stays full.
        Assert.Equal(new[] { 0.997f, 0.996f, 0.998f, 1f }, new[] { Bar(1), Bar(2), Bar(3), Bar(4) });

        // After the rifle is turned to player 4, that bar drops by 0.003, the same as player 1's
        // drop from the first volley.
        Find<EnemyController>("Marine_Troop_rifle").targetToLookAt = Find<GamePlayController>("GamePlayController").Players[3];
        Send("Marine_Troop_rifle", "AttackTarget");
        Run("wait 0.05");
        Assert.Equal(0.997f, Bar(4));
    }

    [Fact]
    public void AttackersStandThreeSecondsSitTwoAndKeepTheirCooldown()
    {
        Play();
        Run("wait 5");
        var rifle = Find<EnemyController>("Marine_Troop_rifle");
        Assert.Equal(EnemyController.EnemyType.Attacking, rifle.enemyType);
        var shots = new List<double>();
        var phases = new List<(bool sitting, double length)>();
        float health = Bar(1);
        double time = 0, phaseStart = 0;
        // Over 360 steps, each drop in player 1's bar counts as a shot, and each switch between
        // standing and sitting closes a phase.
        bool sitting = rifle.presentState == EnemyController.enemyState.Sitting;
        for (int frame = 0; frame < 360; frame++)
        {
            Engine.Step();
            time += Engine.step;
            if (Bar(1) < health)
            {
                shots.Add(time);
                health = Bar(1);
            }
            if (sitting != (rifle.presentState == EnemyController.enemyState.Sitting))
            {
                phases.Add((sitting, time - phaseStart));
                phaseStart = time;
                sitting = !sitting;
            }
        }
        Assert.True(shots.Count > 10);
        // Consecutive shots must be at least timeToAttackAgain apart, and at least one gap must be
        // longer than 1.9 seconds.
        Assert.All(shots.Zip(shots.Skip(1), (a, b) => b - a), gap => Assert.True(gap >= rifle.timeToAttackAgain));
        Assert.Contains(shots.Zip(shots.Skip(1), (a, b) => b - a), gap => gap > 1.9);
        Assert.True(phases.Count >= 3);
        // The first phase is skipped because it began before measuring started. Later sitting
        // phases must last 1.9 to 2.2 seconds and standing ones 2.9 to 3.2.
        foreach (var phase in phases.Skip(1))
        {
            Assert.InRange(phase.length, phase.sitting ? 1.9 : 2.9, phase.sitting ? 2.2 : 3.2);
        }
    }

    [Fact]
    public void SoldiersPlayTheirClipsFlashAndSound()
    {
        Play();
        var clips = new[] { "Marine_Troop_rifle", "Marine_Troop_gun", "Marine_Troop_RocketGun" }.Select(name => Find<Animation>(name).playing);
        // Each soldier type starts with its own run clip.
        Assert.Equal(new[] { "Run", "MG_Combat_run", "MRG_Run" }, clips);
        var rifle = Find("Marine_Troop_rifle");
        var seen = new HashSet<string>();
        bool flashed = false;
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Step();
            seen.Add(rifle.GetComponent<Animation>().playing);
            // The flash is checked on every frame, since it may already be gone by the last one.
            flashed |= Find("RifleFlash") != null;
        }
        Assert.Superset(new HashSet<string> { "Fire_standing", "Pointing_standing", "LookingAround_Squat" }, seen);
        Assert.True(flashed);
        var played = rifle.GetComponent<AudioSource>().played;
        Assert.Contains(played, clip => clip.name == "Shot");
        // The gun troop may play GunShot many times, so duplicates are removed before the
        // comparison.
        Assert.Equal(new[] { "GunShot" }, Find<AudioSource>("Marine_Troop_gun").played.Select(clip => clip.name).Distinct());

        PlayerPrefs.SetInt("Sound", 0);
        // Clearing the rifle's played list means the next check sees only sounds played after the
        // pref was switched off.
        played.Clear();
        Run("wait 5");
        Assert.Empty(played);

        // A head hit kills the rifle troop at once, and its death clip is expected to have ended
        // within a second.
        Send("RifleHead", "GetDamage");
        Run("wait 0.1");
        Assert.Equal("Daying_on_belt", rifle.GetComponent<Animation>().playing);
        Assert.Equal(EnemyController.enemyState.dead, rifle.GetComponent<EnemyController>().presentState);
        Run("wait 1");
        Assert.Null(rifle.GetComponent<Animation>().playing);
    }

    [Fact]
    public void DamageMovesTheBarAndBlinks()
    {
        Play();
        Send("GamePlayController", "Player4Damaged", 30f);
        Run("wait 0.6");
        // Damage of 30 on a full bar reads 0.7 after 0.6 seconds.
        Assert.Equal(0.7f, Bar(4), 3);
        Assert.NotNull(Find("Player4BlinkSprite"));
        Assert.Equal(50, Find<GamePlayController>("GamePlayController").lastMsgPlayer4);
    }

    [Fact]
    public void UnderAttackThresholdDropsTo50ThenBy10InPlayOnly()
    {
        Play();
        var game = Find<GamePlayController>("GamePlayController");
        // Damage adds up on a scale of 100, taking player 4 to 49.5, 44.5, 43.5 and 39.5. The
        // threshold reads 50, 40, 40 and 30, so it moves down only when health falls below its
        // current value.
        foreach (var (damage, threshold) in new[] { (50.5f, 50f), (5f, 40f), (1f, 40f), (4f, 30f) })
        {
            Send("GamePlayController", "Player4Damaged", damage);
            Assert.Equal(threshold, game.lastMsgPlayer4);
        }
        // Scene 2 gets its own controller, and there 60 damage leaves the threshold at 100.
        Application.LoadLevel(2);
        Run("wait 0.1");
        game = Find<GamePlayController>("GamePlayController");
        Send("GamePlayController", "Player4Damaged", 60f);
        Assert.Equal(100, game.lastMsgPlayer4);
    }

    [Fact]
    public void BlinkShowsFourTimesAndIgnoresCallsWhileRunning()
    {
        Play();
        // thisSprite is the object the blink toggles. Counting its changes from off to on over 240
        // steps gives the number of shows.
        GameObject sprite = Find<BlinkSprite>("Player4Blink").thisSprite;
        Send("Player4Blink", "BlinkSpriteMethod");
        int shows = 0;
        bool shown = false;
        for (int frame = 0; frame < 240; frame++)
        {
            if (frame == 40)
            {
                // This second call comes while the blink is running and must not raise the count
                // above four.
                Send("Player4Blink", "BlinkSpriteMethod");
            }
            Engine.Step();
            shows += sprite.activeSelf && !shown ? 1 : 0;
            shown = sprite.activeSelf;
        }
        Assert.Equal(4, shows);
    }

    [Fact]
    public void TankDrivesUpFacesItsTargetAndFires()
    {
        Play();
        var tank = Find<EnemyControllerTank>("Tank");
        var shots = new List<double>();
        bool flashed = false;
        for (int frame = 0; frame < 400; frame++)
        {
            // A shot is a new clip added to the tank's audio list during a step, timed as the
            // frame number times Engine.step.
            int played = tank.audio.played.Count;
            Engine.Step();
            flashed |= tank.lightOfGun.activeSelf;
            if (tank.audio.played.Count > played)
            {
                shots.Add(frame * Engine.step);
            }
        }
        // By now the tank has stopped at z 75, compared to one decimal, and faces its target to
        // within 0.01.
        Assert.Equal(75, tank.transform.position.z, 1);
        Vector3 toTarget = (tank.targetToLookAt.transform.position - tank.transform.position).normalized;
        Assert.True(Vector3.Distance(toTarget, tank.transform.forward) < 0.01f);
        Assert.True(flashed);
        Assert.True(shots.Count >= 2);
        // Successive tank shots come 3 to 3.2 seconds apart.
        Assert.All(shots.Zip(shots.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 3, 3.2));

        // Two rocket hits destroy the tank, which counts one kill and retags it the same way as a
        // soldier.
        Send("Tank", "GetDamageByRocket");
        Send("Tank", "GetDamageByRocket");
        Run("wait 0.1");
        Assert.Equal(1, WaveController.TotalSoildersKilled);
        Assert.Equal("Wave1Killed", tank.tag);
        Assert.True(tank.fireOnDestroy.activeSelf);
    }

    [Fact]
    public void RocketFliesForwardAndIsGoneAfterItsTime()
    {
        Play();
        Transform gunner = Find("Marine_Troop_RocketGun").transform;
        Vector3 spawn = Find("RocketRocketPosition").transform.position;
        Send("Marine_Troop_RocketGun", "LaunchRocketNow");
        GameObject rocket = Find("Rocket(Clone)");
        Run("wait 1");
        // After one second the rocket is 150 units from its spawn point along the gunner's forward
        // direction. Its force is (0, 1200, 1400) turned by the gunner's rotation.
        Assert.Equal(150, Vector3.Distance(spawn, rocket.transform.position), 0);
        Assert.True(Vector3.Distance(spawn + gunner.forward * 150, rocket.transform.position) < 1);
        Assert.Equal((gunner.rotation * new Vector3(0, 1200, 1400)).ToString(), rocket.rigidbody.force.ToString());
        Run("wait 3.1");
        // After 4.1 seconds in total, the rocket has been destroyed.
        Assert.False(rocket);
    }

    [Fact]
    public void SoundSettingsApplyInPlayAndTheGateHidesInRealTime()
    {
        Play();
        // With sound on, Music plays at half volume and every other source at full volume.
        Assert.Equal(0.5f, Find<AudioSource>("Music").volume);
        Assert.All(Object.FindObjectsOfType<AudioSource>().Where(source => source.name != "Music"), source => Assert.Equal(1, source.volume));
        Assert.Single(Find<AudioSource>("Gate").played);
        // The gate disappears 3.1 seconds after pausing even though timeScale is 0, so its timer
        // runs on real time.
        Run("click PauseButton", "wait 3.1");
        Assert.Null(Find("Gate"));

        PlayerPrefs.SetInt("Sound", 0);
        Application.LoadLevel(1);
        Run("wait 0.1");
        // With sound off, every source is muted after the reload and the gate plays nothing.
        Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(0, source.volume));
        Assert.Empty(Find<AudioSource>("Gate").played);
    }

    [Fact]
    public void EffectsGizmoAndHealthPickup()
    {
        Play();
        Send("Player1Position", "OnDrawGizmos");
        // Exactly one yellow sphere of radius 0.1 is drawn at Player1Position.
        var sphere = Gizmos.spheres.Single();
        Assert.Equal((Color.yellow, Find("Player1Position").transform.position, 0.1f), sphere);

        Send("HealthPickup", "AddHealth");
        Run("wait 0.05");
        Assert.Null(Find("HealthPickup"));

        GameObject prefab = Find<EnemyController>("Marine_Troop_gun").fireEffect;
        var lost = (GameObject)Object.Instantiate(prefab, new Vector3(0, 0, 50), Quaternion.identity);
        var flying = (GameObject)Object.Instantiate(prefab, new Vector3(0, 0, 50), Quaternion.identity);
        // An effect sent toward a name no object has stays where it was made, at z 50. One sent to
        // Player1 still exists after 0.2 seconds and is gone by 0.7.
        lost.SendMessage("MoveEffect", "Nowhere", SendMessageOptions.DontRequireReceiver);
        flying.SendMessage("MoveEffect", "Player1", SendMessageOptions.DontRequireReceiver);
        Run("wait 0.2");
        Assert.True(flying);
        Run("wait 0.5");
        Assert.False(flying);
        Assert.True(lost);
        Assert.Equal(50, lost.transform.position.z);
    }
}
