/*
 * Tracks the death of one infantry enemy hit in different zones. Generic and head hits kill at
 * once, body hits take 50 and leg hits 35 from a 100-point pool. Every kill path plays the first
 * clip of AudioClips, retags the object Wave1Killed and raises the shared WaveController kill
 * count. KilledStatusOfEnemy makes this happen only once per enemy.
 */
using UnityEngine;

public class EnemyDamage : MonoBehaviour
{
    public bool KilledStatusOfEnemy;
    int health;
    public AudioClip[] AudioClips;

    void Start()
    {
        health = 100;
        KilledStatusOfEnemy = false;
    }

    void Update()
    {

    }

    void GetDamage()
    {
        Debug.Log("Got Hitted");

        if (!KilledStatusOfEnemy)
        {
            // AudioClips needs at least one entry; index 0 is the death sound for every hit type.
            audio.PlayOneShot(AudioClips[0]);

            KilledStatusOfEnemy = true;
            gameObject.tag = "Wave1Killed";
            WaveController.TotalSoildersKilled++;
        }
    }

    void GetDamageOnHead()
    {
        Debug.Log("Health Of Enemy " + health);

        if (!KilledStatusOfEnemy)
        {
            audio.PlayOneShot(AudioClips[0]);

            KilledStatusOfEnemy = true;
            gameObject.tag = "Wave1Killed";
            WaveController.TotalSoildersKilled++;
        }
    }

    void GetDamageOnBody()
    {
        Debug.Log("Health Of Enemy " + health);

        if (!KilledStatusOfEnemy)
        {
            // Two body hits kill: 100 → 50 → 0, and 0 passes the <= 0 check.
            health -= 50;
            if (health <= 0)
            {
                audio.PlayOneShot(AudioClips[0]);

                KilledStatusOfEnemy = true;
                gameObject.tag = "Wave1Killed";
                WaveController.TotalSoildersKilled++;
            }
        }
    }

    void GetDamageOnLegOrSolder()
    {
        Debug.Log("Health Of Enemy " + health);

        if (!KilledStatusOfEnemy)
        {
            // Leg hits need three: 100 → 65 → 30 → -5.
            health -= 35;
            if (health <= 0)
            {
                audio.PlayOneShot(AudioClips[0]);

                KilledStatusOfEnemy = true;
                gameObject.tag = "Wave1Killed";
                WaveController.TotalSoildersKilled++;
            }
        }
    }
}
