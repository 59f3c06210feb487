/*
 * Builds the three scenes by hand. Register binds build index 0 to MainMenu and indices 1 and 2 to
 * GamePlay without and with the demo; Engine.Load calls the bound builder after clearing the old
 * scene. Obj places every object at a world position, so a child lands at the coordinates it is
 * given, not at an offset from its parent. GamePlay wires one UI root, four players with camera
 * and weapons, five hidden levels with enemies and position markers, and, in the demo, a chain of
 * demo panels. Soldier, HitPart, Tank and Helper fill the levels.
 */
using UnityEngine;

/// <summary>
/// The three scenes in build order, built as the Unity editor would have laid them out: the objects,
/// names, tags, arrays and Inspector values that the scripts look up, with blank art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order of these calls sets the build index that LoadLevel(int) uses: 0 "Main Menu", 1
    /// "Game Play Scene", 2 "Game Play Scene Demo".
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Main Menu", MainMenu);
        Engine.AddScene("Game Play Scene", () => GamePlay(false));
        Engine.AddScene("Game Play Scene Demo", () => GamePlay(true));
    }

    /// <summary>
    /// The parent is set before the position, and the coordinates are world ones. A child given
    /// none therefore ends at the origin, not at its parent. SetActive comes last; an inactive
    /// object also hides every child added to it later from GameObject.Find.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.position = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Reuses an AudioSource already on the object, so calling this twice still leaves one source.
    /// </summary>
    static AudioSource Audio(GameObject go)
    {
        return go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
    }

    static Animation Clips(GameObject go, params string[] names)
    {
        var animation = go.AddComponent<Animation>();
        foreach (string name in names)
        {
            animation.AddClip(name, 1f);
        }
        return animation;
    }

    static void MainMenu()
    {
        var menu = Obj("MainMenu");
        Audio(menu);
        menu.AddComponent<Constants>();
        var controller = menu.AddComponent<MainMenuController>();
        controller.playButton = Obj("PlayButton", menu);
        controller.moreGamesButton = Obj("MoreGamesButton", menu);
        controller.soundOnButton = Obj("SoundOnButton", menu);
        controller.soundOffButton = Obj("SoundOffButton", menu);
        controller.ShowTutorialButton = Obj("ShowTutorialButton", menu);
        controller.progressBar = Obj("ProgressBar", menu).AddComponent<UISlider>();

        var characters = Obj("Characters");
        var change = characters.AddComponent<ChangeCharactor>();
        // The character button is a child of MainMenu, not of Characters. Character1 to Character4
        // are Characters' children, all at the origin.
        change.changePlayerButton = Obj("ChangeCharacterButton", menu);
        change.Players = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            change.Players[i] = Obj("Character" + (i + 1), characters);
        }

        // The three ad objects are root objects, and the two IDs are fixed example strings.
        Obj("AdsController").AddComponent<AdsController>();
        Obj("Interstitial").AddComponent<Interstitial>().interstitialID = "example-interstitial";
        Obj("AdmobBanner").AddComponent<AdmobBanner>().bannerViewID = "example-banner";
        Music();
    }

    static void Music()
    {
        var music = Obj("Music");
        music.AddComponent<BgMusicSetting>().audioSource = Audio(music);
    }

    static void GamePlay(bool demo)
    {
        // The UI root carries the tag UIController and an AudioSource. Every button and panel
        // below is its child, so Find reaches them only while it stays active.
        var ui = Obj("GamePlayController", tag: "UIController");
        Audio(ui);
        var game = ui.AddComponent<GamePlayController>();
        game.gateClosingSound = new AudioClip("GateClosing");
        game.pauseButton = Obj("PauseButton", ui);
        game.pausePanel = Obj("PausePanel", ui);
        game.resumeButton = Obj("ResumeButton", game.pausePanel);
        game.replayButton = Obj("ReplayButton", game.pausePanel);
        game.mainMenuButton = Obj("MainMenuButton", game.pausePanel);
        game.shootButton = Obj("ShootButton", ui);
        game.zoomButton = Obj("ZoomButton", ui);
        game.changeWeaponButton = Obj("ChangeWeaponButton", ui);
        // Created inactive, so its retry and main-menu buttons stay hidden from GameObject.Find
        // and from the click command until the panel is shown.
        game.gameOverPanel = Obj("GameOverPanel", ui, active: false);
        game.retryLevelButton = Obj("RetryLevelButton", game.gameOverPanel);
        game.mainMenuFromLosePanel = Obj("MainMenuFromLosePanel", game.gameOverPanel);
        // Kept only in a local. Each level's WaveController receives it and activates it once that
        // level's kills reach its count.
        var levelUpPanel = Obj("LevelUpPanel", ui, active: false);
        game.nextLevelButton = Obj("NextLevelButton", levelUpPanel);
        game.mainMenuFromLevelUp = Obj("MainMenuFromLevelUp", levelUpPanel);
        game.displayPlayerNameUnderAttack = Obj("PlayerUnderAttack", ui);
        // These three carry no script. HeadShotLabel and GameManager are marked only by their
        // tags. Ground is the object whose transform Program's send command puts into an
        // OnCollisionEnter Collision.
        Obj("HeadShotLabel", ui, tag: "headShotLabel");
        Obj("GameManager", tag: "GamePlayController");
        Obj("Ground");

        game.Players = new GameObject[4];
        game.PlayersObjects = new GameObject[4];
        game.tempForReferenceGO = new GameObject[4];
        game.selectedPlayerSprites = new GameObject[4];
        game.DisablePlayers = new GameObject[4];
        game.blinkObject = new GameObject[4];
        game.PlayerPositions = new GameObject[4];
        var bars = new UISlider[4];
        for (int i = 0; i < 4; i++)
        {
            string n = (i + 1).ToString();
            var button = Obj("Player" + n + "Button", ui);
            game.selectedPlayerSprites[i] = Obj("Player" + n + "Selected", button);
            game.DisablePlayers[i] = Obj("Player" + n + "Disabled", button);
            bars[i] = Obj("Player" + n + "HealthBar", ui).AddComponent<UISlider>();
            game.blinkObject[i] = Obj("Player" + n + "Blink", ui);
            game.blinkObject[i].AddComponent<BlinkSprite>().thisSprite = Obj("Player" + n + "BlinkSprite", game.blinkObject[i]);

            // The player stands at PlayersObjects; its character (the target of the enemies) holds the
            // sniper's camera and weapons, and shows only while it is selected.
            game.PlayersObjects[i] = Obj("Player" + n);
            game.Players[i] = Obj("ExampleCharacter" + n, game.PlayersObjects[i]);
            game.Players[i].AddComponent<EnableEnemyShoot>().shootEnable = true;
            // Each sniper and its weapons stand at world (0, 1.6, 0), so all four cameras start at
            // the same spot.
            var sniper = Obj("Sniper" + n, game.Players[i], 0, 1.6f, 0);
            var weapon = sniper.AddComponent<WeaponController>();
            weapon.playerCamera = sniper.AddComponent<Camera>();
            // The launcher starts inactive and the rifle active, matching selectedWeapon 0. One
            // ChangeWeapon gives (0 + 1) % 2 = 1, the launcher; a second one brings back the
            // rifle.
            weapon.rocketLauncher = Obj("RocketLauncher" + n, sniper, 0, 1.6f, 0, active: false);
            weapon.weapons = new[] { Obj("Rifle" + n, sniper, 0, 1.6f, 0), weapon.rocketLauncher };
            // tempForReferenceGO holds the sniper, the object that carries the WeaponController.
            game.tempForReferenceGO[i] = sniper;
        }
        // Found by name, which works only because the buttons and the UI root are active at this
        // point.
        game.player1Button = GameObject.Find("Player1Button");
        game.player2Button = GameObject.Find("Player2Button");
        game.player3Button = GameObject.Find("Player3Button");
        game.player4Button = GameObject.Find("Player4Button");
        game.player1DamageBar = bars[0];
        game.player2DamageBar = bars[1];
        game.player3DamageBar = bars[2];
        game.player4DamageBar = bars[3];
        // Only Player1's EnableEnemyShoot has EnableAllEnemies set, and it lists the other three
        // players' components.
        var first = game.Players[0].GetComponent<EnableEnemyShoot>();
        first.EnableAllEnemies = true;
        first.enableAll = new[] { game.Players[1].GetComponent<EnableEnemyShoot>(), game.Players[2].GetComponent<EnableEnemyShoot>(), game.Players[3].GetComponent<EnableEnemyShoot>() };

        // positions[level][i] is the marker for player i + 1 in level level + 1. Levels has six
        // slots: five played levels and DemoLevel at index 5.
        var positions = new GameObject[5][];
        game.Levels = new GameObject[6];
        for (int level = 0; level < 5; level++)
        {
            positions[level] = new GameObject[4];
            // Levels sit 300 apart on x. Level 3 (index 2) has markers at x 600, 605, 610 and 615,
            // all at height 5, and its rifle soldier at x 610.
            float baseX = level * 300;
            for (int i = 0; i < 4; i++)
            {
                // Every level's markers are root objects with the same names.
                // GameObject.Find("Player1Position") therefore returns level 1's marker, which was
                // created first.
                positions[level][i] = Obj("Player" + (i + 1) + "Position", null, baseX + i * 5, 5, 0);
                positions[level][i].AddComponent<EnemiesPositionsGizmo>();
            }
            // Levels start inactive. WaveController's Start counts the active Wave1 objects only
            // once its level is activated, so it counts that level's enemies.
            game.Levels[level] = Obj("Level" + (level + 1), active: false);
            game.Levels[level].AddComponent<WaveController>().levelUpPanel = levelUpPanel;
            // Every level gets a rifle soldier at baseX + 10, aimed at that level's
            // Player1Position marker.
            Soldier("Marine_Troop_rifle", "Rifle", game.Levels[level], baseX + 10, positions[level][0]);
        }
        game.Level1PlayerPositions = positions[0];
        game.Level2PlayerPositions = positions[1];
        game.Level3PlayerPositions = positions[2];
        game.Level4PlayerPositions = positions[3];
        game.Level5PlayerPositions = positions[4];

        // Level 1 adds a gun soldier, a rocket soldier and a tank, so its WaveController counts
        // four Wave1 objects; levels 2 to 5 count one. The helper and the health pickup have no
        // Wave1 tag.
        var level1 = game.Levels[0];
        Soldier("Marine_Troop_gun", "Gun", level1, -10, positions[0][2]);
        Soldier("Marine_Troop_RocketGun", "Rocket", level1, 25, positions[0][1]);
        Tank(level1, positions[0][3]);
        Helper(level1);
        Obj("HealthPickup", level1, 12, 5, 2).AddComponent<RecieveHealth>();

        // The gate is a root object at z 20. Its DisableGameObjectAfterTime gets 3 as its time and
        // the GateOpen clip.
        var gate = Obj("Gate", null, 0, 0, 20);
        Audio(gate);
        var gateScript = gate.AddComponent<DisableGameObjectAfterTime>();
        gateScript.timeToDisable = 3;
        gateScript.gateOpenSound = new AudioClip("GateOpen");
        Obj("SoundSettings").AddComponent<SoundOnOffScript>();
        Obj("AdsController").AddComponent<AdsController>();
        Music();

        // DemoLevel is made in both scenes, so Levels always has six entries. Only the demo scene
        // puts an enemy and the demo panels in it.
        game.Levels[5] = Obj("DemoLevel", active: false);
        if (demo)
        {
            // The demo soldier stands at x 1210, beside level 5's markers (base 1200), and aims at
            // level 5's Player1Position.
            var enemy = Soldier("Marine_Troop_rifle", "Demo", game.Levels[5], 1210, positions[4][0]);
            var shootPanel = Obj("ShootEnemyPanelDemo", ui);
            var shoot = shootPanel.AddComponent<DemoShootController>();
            shoot.eneDamage = enemy.GetComponent<EnemyDamage>();
            // One object serves both as GamePlayController's SecondPlayerPanelDemo and as
            // DemoShootController's SelectNextPlayer.
            game.SecondPlayerPanelDemo = shoot.SelectNextPlayer = Obj("SecondPlayerPanelDemo", ui, active: false);
            game.changeWeaponDemo = Obj("ChangeWeaponDemo", ui, active: false);
            game.zoomWeaponDemo = Obj("ZoomWeaponDemo", ui, active: false);
            // The panels form a chain. On Player2IsSelected the second-player panel opens the
            // change-weapon panel and hides itself; the change-weapon panel holds the zoom panel.
            game.SecondPlayerPanelDemo.AddComponent<DemoSecondPlayerPanel>().ChangeWeaponPanel = game.changeWeaponDemo;
            game.changeWeaponDemo.AddComponent<DemoChangeWeapon>().ZoomPanel = game.zoomWeaponDemo;
            game.zoomWeaponDemo.AddComponent<DemoZoomPanel>();
            var demoController = Obj("DemoController", ui).AddComponent<DemoController>();
            demoController.StartGameButton = Obj("StartGameButton", ui);
            demoController.SliderObject = Obj("LoadingSlider", ui);
            demoController.ProgressSlider = demoController.SliderObject.AddComponent<UISlider>();
        }
    }

    // An enemy soldier of the given name: it starts 100 ahead of the players, runs to 80, then to its
    // attack spot at 60, and shoots at the player whose position marker it is given.
    static GameObject Soldier(string name, string label, GameObject level, float x, GameObject target)
    {
        // The Wave1 tag is what WaveController counts. As a child of its level, the soldier is
        // hidden and cannot be found while that level is inactive.
        var soldier = Obj(name, level, x, 0, 100, tag: "Wave1");
        Audio(soldier);
        // Clips played through the soldier's AudioSource are recorded, and Program.State prints
        // the last one.
        soldier.AddComponent<EnemyDamage>().AudioClips = new[] { new AudioClip("Hit") };
        var controller = soldier.AddComponent<EnemyController>();
        controller.startPosition = Obj(label + "Start", level, x, 0, 100);
        controller.endPosition = Obj(label + "End", level, x, 0, 80);
        controller.positionToAttack = Obj(label + "AttackPosition", level, x, 0, 60);
        controller.targetToLookAt = target;
        controller.timeToAttackAgain = 0.25f;
        // The gun flash sits half a unit in front of the start spot, 1.4 up, and starts inactive.
        controller.lightOfGun = Obj(label + "Flash", soldier, x, 1.4f, 99.5f, active: false);
        // Engine.Prefab takes the effect out of the scene list. It is never found or updated
        // itself; only copies made by Instantiate appear.
        controller.fireEffect = Engine.Prefab(Obj("FireEffect"));
        controller.fireEffect.AddComponent<EffectMove>();
        var animationController = soldier.AddComponent<EnemyAnimationController>();
        animationController.audioClips = new[] { new AudioClip("Shot"), new AudioClip("GunShot") };
        var animation = Clips(soldier, "MG_Looking_around_staying", "MG_TwoHands_Squat_pointing", "MG_Casual_walk", "MG_Combat_run",
            "Pointing_standing", "LookingAround_Squat", "Walking", "Run", "MRG_Pointing_standing", "MRG_Run");
        // These clips play once for half a second. A finished Once clip stops and hands over to
        // any queued clip.
        foreach (string once in new[] { "MG_TwoHhands_shooting_staying", "Fire_standing", "MRG_Fire_standing", "MG_Die_on_belt", "Daying_on_belt", "MRG_Daying_on_belt" })
        {
            animation.AddClip(once, 0.5f, WrapMode.Once);
        }
        // Only the rocket soldier gets LaunchRocket, with its own spawn point 1.5 up and a Rocket
        // prefab that carries a Rigidbody.
        if (name == "Marine_Troop_RocketGun")
        {
            var launcher = soldier.AddComponent<LaunchRocket>();
            launcher.Position = Obj(label + "RocketPosition", soldier, x, 1.5f, 100);
            launcher.Rocket = Engine.Prefab(Obj("Rocket"));
            launcher.Rocket.AddComponent<Rigidbody>();
            launcher.Rocket.AddComponent<Rocket>();
            launcher.Rocket.AddComponent<LaunherStart>();
        }
        // Three hit zones, told apart by tag. The head is at height 1.7 with radius 0.15; the body
        // at 1.1 and the legs at 0.4 both have radius 0.35.
        HitPart(label + "Head", "EnemyHead", soldier, 1.7f, 0.15f);
        HitPart(label + "Body", "EnemyBody", soldier, 1.1f, 0.35f);
        HitPart(label + "Legs", "EnemyLegsAndSolders", soldier, 0.4f, 0.35f);
        return soldier;
    }

    /// <summary>
    /// Each part takes the soldier's x and z, with height as its absolute y, which equals the
    /// offset because soldiers stand at y 0. For example, level 1's rifle soldier has its head at
    /// (10, 1.7, 100). The sphere is what Physics.Raycast hits, and ApplyDamageToRoot is pointed at
    /// the soldier.
    /// </summary>
    static void HitPart(string name, string tag, GameObject soldier, float height, float radius)
    {
        Vector3 at = soldier.transform.position;
        var part = Obj(name, soldier, at.x, height, at.z, tag: tag);
        part.AddComponent<SphereCollider>().radius = radius;
        part.AddComponent<ApplyDamageToRoot>().targetToSendMessage = soldier;
    }

    /// <summary>
    /// The tank's collider is on the tank itself, with radius 2. A Shoot ray therefore sends its
    /// damage message straight to the tank's own behaviours.
    /// </summary>
    static void Tank(GameObject level, GameObject target)
    {
        var tank = Obj("Tank", level, 40, 0, 140, tag: "Wave1");
        Audio(tank);
        tank.AddComponent<SphereCollider>().radius = 2;
        var controller = tank.AddComponent<EnemyControllerTank>();
        controller.startPosition = Obj("TankStart", level, 40, 0, 140);
        controller.positionToAttack = Obj("TankAttackPosition", level, 40, 0, 70);
        controller.targetToLookAt = target;
        controller.timeToAttackAgain = 3;
        controller.lightOfGun = Obj("TankFlash", tank, 40, 2, 138, active: false);
        // The destroy effect starts inactive. Program.State prints its activeSelf once the tank is
        // killed.
        controller.fireOnDestroy = Obj("TankDestroyEffect", tank, 40, 0, 140, active: false);
        controller.audioClip = new AudioClip("TankShot");
        Clips(tank, "Tank_Idle", "Tank_Running").AddClip("Tank_Shoot", 0.5f, WrapMode.Once);
    }

    /// <summary>
    /// The helper has no Wave1 tag and no collider, so it adds nothing to the kill count and no ray
    /// can hit it.
    /// </summary>
    static void Helper(GameObject level)
    {
        var helper = Obj("HelperSoldier", level, 8, 5, 3);
        Audio(helper);
        var controller = helper.AddComponent<HelpingSoilderController>();
        controller.fireClip = new AudioClip("HelperShot");
        controller.lightOfGun = Obj("HelperFlash", helper, 8, 6.4f, 3.5f, active: false);
        Clips(helper, "MR_IDLE", "MR_Fire_squat");
    }
}
