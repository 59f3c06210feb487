/*
 * Holds a shootEnable flag, which StartShoot sets and StopShoot clears.
 */
using UnityEngine;

public class EnableEnemyShoot : MonoBehaviour
{
    public bool EnableAllEnemies;
    public EnableEnemyShoot[] enableAll;
    public bool shootEnable;
    void StartShoot()
    {

        shootEnable = true;
        // With EnableAllEnemies on, StartShoot also sets the flag on every listed component, but
        // StopShoot clears only this one.
        if (EnableAllEnemies)
        {
            for (int i = 0; i < enableAll.Length; i++)
            {
                enableAll[i].shootEnable = true;
            }
        }
    }
    void StopShoot()
    {

        shootEnable = false;
    }
}
