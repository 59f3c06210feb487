/*
 * Drives the game from standard input with no Unity runtime. Start registers the scenes, loads
 * build index 0 and steps one frame. Main then hands each line to Run until input ends or
 * Application.Quit sets Engine.quit. Run treats the first word as the command and looks up the
 * next word as the target object. Every command except state acts by stepping frames, holding a
 * key or sending a message; state only reads and prints.
 */
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Object = UnityEngine.Object;

/// <summary>
/// The start: plays Unity's part. It registers the scenes, loads scene 0 and reads one command a line
/// from standard input: click, wait, aim, key, send, state.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        // Load only builds the scene and runs Awake, so this step is what runs Start and the first
        // Update before the first command is read.
        Engine.Step();
    }

    public static void Run(string line)
    {
        // Splits at the first space only, so "send Player1 OnCollisionEnter" gives the command
        // "send" and the argument "Player1 OnCollisionEnter".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // The target is looked up for every command, even ones that ignore it. GameObject.Find
        // sees only active objects, so a hidden button counts as missing.
        GameObject target = GameObject.Find(argument.Split(' ')[0]);
        switch (words[0])
        {
            case "click":
                // Only objects with a UIEventListener count as buttons. OnClick goes to every
                // behaviour on that object that has such a method.
                if (target == null || target.GetComponent<UIEventListener>() == null) Console.WriteLine("no active button " + argument);
                else target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "wait":
                // Seconds become whole frames of Engine.step: at 1/30, "wait 1" runs 30 steps and
                // "wait 0.05" rounds 1.5 up to 2. The loop stops early once quit is set.
                for (int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Engine.step); frames > 0 && !Engine.quit; frames--)
                {
                    Engine.Step();
                }
                break;
            case "aim":
                foreach (WeaponController weapon in Object.FindObjectsOfType<WeaponController>())
                {
                    weapon.playerCamera.transform.LookAt(target.transform.position);
                }
                break;
            case "key":
                // The argument must name a KeyCode member. Step clears the held key at its end, so
                // Input.GetKey sees it during exactly one frame.
                Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), argument));
                Engine.Step();
                break;
            case "send":
                string message = argument.Split(' ')[1];
                // Only OnCollisionEnter carries a value: a Collision whose transform is the Ground
                // object's. Other messages go without a parameter.
                object value = message == "OnCollisionEnter" ? new Collision(GameObject.Find("Ground").transform) : null;
                target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
                break;
            case "state":
                State();
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: click NAME, wait SECONDS, aim NAME, key NAME, send NAME MESSAGE, state");
                break;
        }
    }

    static void State()
    {
        Console.WriteLine("scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\", time scale " + Time.timeScale);
        Console.WriteLine("prefs: " + string.Join(" ", new[] { "Sound", "DontShowTutorial", "StageNo", "LevelNo" }
            .Where(PlayerPrefs.HasKey).Select(key => key + "=" + PlayerPrefs.GetInt(key))));
        var active = Engine.Objects.ToList();
        // Panels are picked by name: active objects whose name contains "Panel" or ends with
        // "Demo". Those with a UIEventListener are left out because they are listed as buttons.
        Console.WriteLine("panels: " + string.Join(" ", active.Where(go => (go.name.Contains("Panel") || go.name.EndsWith("Demo")) && go.GetComponent<UIEventListener>() == null).Select(go => go.name)));
        // Level objects are recognised by their WaveController or by the name DemoLevel. Only
        // those of Player1 to Player4 that are active get a position.
        Console.WriteLine("level: " + string.Join(" ", active.Where(go => go.GetComponent<WaveController>() != null || go.name == "DemoLevel").Select(go => go.name))
            + ", players at " + string.Join(" ", Enumerable.Range(1, 4).Select(i => GameObject.Find("Player" + i)).Where(go => go != null).Select(go => go.transform.position)));
        Console.WriteLine("buttons: " + string.Join(" ", active.Where(go => go.GetComponent<UIEventListener>() != null).Select(go => go.name)));
        Console.WriteLine("bars: " + string.Join(" ", Object.FindObjectsOfType<UISlider>().Select(bar => bar.name + "=" + bar.sliderValue.ToString("0.000"))));
        Console.WriteLine("audio: " + string.Join(" ", Object.FindObjectsOfType<AudioSource>().Select(source => source.name + "=" + source.volume)));
        foreach (WeaponController weapon in Object.FindObjectsOfType<WeaponController>())
        {
            Console.WriteLine("weapon: " + weapon.weapons[weapon.selectedWeapon].name + ", field of view " + weapon.playerCamera.fieldOfView);
        }
        Console.WriteLine("kills: " + WaveController.TotalSoildersKilled);
        foreach (EnemyController enemy in Object.FindObjectsOfType<EnemyController>())
        {
            Console.WriteLine("enemy " + enemy.name + " at " + enemy.transform.position + ": " + enemy.enemyType + " " + enemy.presentState + (enemy.eDamage.KilledStatusOfEnemy ? ", killed" : "")
                + (enemy.audio.played.Count > 0 ? ", last sound " + enemy.audio.played.Last().name : ""));
        }
        foreach (EnemyControllerTank tank in Object.FindObjectsOfType<EnemyControllerTank>())
        {
            Console.WriteLine("tank at " + tank.transform.position + ": " + tank.presentState + (tank.KilledStatusOfEnemy ? ", killed, destroy effect " + tank.fireOnDestroy.activeSelf : ""));
        }
        // Only the most recently created banner is reported. "ready" counts interstitials that are
        // loaded and not yet shown.
        BannerView banner = BannerView.created.LastOrDefault();
        Console.WriteLine("ads: admob banner " + (banner == null ? "none" : banner.visible ? "shown" : "hidden")
            + ", admob interstitials shown " + InterstitialAd.shown + " (ready " + InterstitialAd.created.Count(ad => ad.IsLoaded()) + ")"
            + ", heyzap shown " + HZInterstitialAd.shown + ", unity ads shown " + Advertisement.shown);
    }
}
