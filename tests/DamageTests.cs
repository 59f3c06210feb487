/*
 * Checks how many hits kill an enemy, depending on the tag of the part that was hit and the
 * message sent. HitsToKill builds an enemy with one child part that forwards damage to it, then
 * sends the message up to four times. When the enemy reports itself killed, it sends one more hit
 * and checks that there was still only one kill, one retag and one sound.
 */
using UnityEngine;
using Xunit;

public class DamageTests : GameTest
{
    // An enemy with EnemyDamage and one hit collider: how many hits of the message kill it.
    static int HitsToKill(string partTag, string message)
    {
        var enemy = new GameObject("Marine_Troop_gun") { tag = "Wave1" };
        enemy.AddComponent<AudioSource>();
        var damage = enemy.AddComponent<EnemyDamage>();
        damage.AudioClips = new[] { new AudioClip("Hit") };
        var part = new GameObject("Part") { tag = partTag };
        part.transform.parent = enemy.transform;
        part.AddComponent<ApplyDamageToRoot>().targetToSendMessage = enemy;
        // Steps the engine once before hitting, so the hits land on an enemy that has been through
        // a frame.
        Engine.Step();
        int killsBefore = WaveController.TotalSoildersKilled;
        for (int hits = 1; hits <= 4; hits++)
        {
            part.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            if (damage.KilledStatusOfEnemy)
            {
                // A hit after death must not count a second kill or play a second sound.
                part.SendMessage(message, SendMessageOptions.DontRequireReceiver);
                Assert.Equal(killsBefore + 1, WaveController.TotalSoildersKilled);
                Assert.Equal("Wave1Killed", enemy.tag);
                Assert.Single(enemy.GetComponent<AudioSource>().played);
                return hits;
            }
        }
        // If four hits do not kill, the method returns 0, and the kill counter must not have
        // changed.
        Assert.Equal(killsBefore, WaveController.TotalSoildersKilled);
        return 0;
    }

    [Fact]
    public void HitCollidersKillByTheirTag()
    {
        new GameObject("HeadShotLabel") { tag = "headShotLabel" };
        Assert.Equal(1, HitsToKill("EnemyHead", "GetDamage"));
        Assert.Equal(2, HitsToKill("EnemyBody", "GetDamage"));
        Assert.Equal(3, HitsToKill("EnemyLegsAndSolders", "GetDamage"));
        Assert.Equal(1, HitsToKill("EnemyLegsAndSolders", "GetDamageByRocket"));
        // A part with no damage tag never kills, so the expected count is 0.
        Assert.Equal(0, HitsToKill("Untagged", "GetDamage"));
    }
}
