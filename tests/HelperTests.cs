/*
 * Checks that the helper soldier aims and fires at a live enemy and turns to another one when its
 * target dies. Facing returns the first named object that lies straight ahead of the helper. The
 * first test reloads scene 1 up to twelve times, so that both of two live enemies get picked as
 * the first target at least once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
    static string Facing(GameObject helper, params string[] names)
    {
        foreach (string name in names)
        {
            Vector3 toEnemy = (Find(name).transform.position - helper.transform.position).normalized;
            // Both vectors have unit length, so a distance under 0.01 means the helper points
            // almost exactly at that object.
            if (Vector3.Distance(helper.transform.forward, toEnemy) < 0.01f)
            {
                return name;
            }
        }
        return null;
    }

    [Fact]
    public void HelperAttacksAnyLiveEnemyAndSearchesAgain()
    {
        var attacked = new HashSet<string>();
        for (int tries = 0; tries < 12 && attacked.Count < 2; tries++)
        {
            // Two live Wave1 enemies before the helper's first search.
            Application.LoadLevel(1);
            Find<GamePlayController>("GamePlayController").Levels[0].SetActive(true);
            // Retagging these two leaves only the gun and rifle troops as live Wave1 enemies.
            Find("Tank").tag = Find("Marine_Troop_RocketGun").tag = "Wave1Killed";
            Run("wait 0.1");
            attacked.Add(Facing(Find("HelperSoldier"), "Marine_Troop_gun", "Marine_Troop_rifle"));
        }
        Assert.Equal(new HashSet<string> { "Marine_Troop_gun", "Marine_Troop_rifle" }, attacked);

        Play();
        GameObject helper = Find("HelperSoldier");
        Run("wait 0.1");
        string target = Facing(helper, "Marine_Troop_gun", "Marine_Troop_rifle", "Marine_Troop_RocketGun", "Tank");
        Assert.NotNull(target);
        Assert.Equal("MR_Fire_squat", helper.GetComponent<Animation>().playing);
        Assert.Contains(helper.GetComponent<AudioSource>().played, clip => clip.name == "HelperShot");
        // A head hit plus a rocket hit is sent so that the target dies whatever kind of enemy it
        // is.
        Send(target, "GetDamageOnHead");
        Send(target, "GetDamageByRocket");
        Run("wait 0.1");
        string next = Facing(helper, "Marine_Troop_gun", "Marine_Troop_rifle", "Marine_Troop_RocketGun", "Tank");
        Assert.NotNull(next);
        Assert.NotEqual(target, next);
    }
}
