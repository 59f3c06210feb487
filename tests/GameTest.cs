using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene 0 afresh for each test, as the start does, and fails the test on any
/// exception that a script threw during it.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        BannerView.created.Clear();
        InterstitialAd.created.Clear();
        InterstitialAd.shown = HZInterstitialAd.shown = Advertisement.shown = 0;
        foreach (Type type in new[] { typeof(AdmobBanner), typeof(Interstitial) })
        {
            type.GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }
        UnityEngine.Random.seed = 1;
        Console.SetOut(output);
        Program.Start();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.errors);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static void Send(string name, string message, object value = null)
    {
        Find(name).SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }

    protected static float Bar(int player)
    {
        return Find<UISlider>("Player" + player + "HealthBar").sliderValue;
    }

    protected static void Play()
    {
        Run("click PlayButton", "wait 0.5");
        Assert.Equal(1, Application.loadedLevel);
    }
}
