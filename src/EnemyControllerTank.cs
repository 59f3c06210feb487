/*
 * Drives one tank enemy through a per-frame state machine: it starts at a spawn point and drives
 * toward an attack point until it is within 5 units. It then turns once toward its target and
 * fires repeatedly on a timer. Each shot starts a short muzzle-flash coroutine, an optional sound
 * and a damage message sent to the object tagged GamePlayController. Movement and firing only
 * advance while Time.timeScale is exactly 1, so a pause that sets it to 0 freezes the tank. Once
 * GetDamageByRocket marks it killed, Update does nothing except enable the fire effect a single
 * time.
 */
using UnityEngine;
using System.Collections;

public class EnemyControllerTank : MonoBehaviour
{
    public float speed = 10.0f;
    public GameObject lightOfGun;
    public GameObject targetToLookAt;      
    public GameObject positionToAttack;
    public GameObject startPosition;
    /// <summary>
    /// True while a shot has been fired and the cooldown timer is running; cleared once timer
    /// passes timeToAttackAgain so the next frame fires again.
    /// </summary>
    bool attackTarget = false;
    public float timeToAttackAgain;
    float timer = 0.0f;
    public enum enemyState { Runing, Attacking, dead, Standing};
    public enemyState presentState;
    /// <summary>
    /// Stays true until the tank first comes within range; setting it false stops movement for good
    /// and triggers the single turn toward targetToLookAt.
    /// </summary>
    public bool runningPlayer = true;
    
    public bool KilledStatusOfEnemy;
    int health;

    public GameObject fireOnDestroy;
    public AudioClip audioClip;
    /// <summary>
    /// Guards the killed branch of Update so the fire effect is enabled once rather than every
    /// frame.
    /// </summary>
    bool playOnce = false;
    			
    // Damages to player by tanks
    public float tankDamageOnTarget = 0.5f;

    void Start()
    {
        // Start overwrites these fields, so values set for them in the inspector are replaced
        // before the first Update.
        tankDamageOnTarget = 0.5f;
        runningPlayer = true;
        presentState = enemyState.Runing;
        attackTarget = false;
        timer = 0.0f;
        // Placing at given start position
        gameObject.transform.position = startPosition.transform.position; 
        // Looking at player position
        transform.LookAt(positionToAttack.gameObject.transform.position);

        playOnce = false;
        audio.loop = false;

    }

    void Update()
    {
        if (!KilledStatusOfEnemy)
        {
            // The exact comparison means any other time scale, including the 0 set by pausing or
            // game over, halts movement, firing and animation changes.
            if (Time.timeScale == 1.0f)
            {
                // Distance allowed this frame; with speed 10 and a 0.02 s frame the tank moves 0.2
                // units.
                float frame_speed = speed * Time.deltaTime;
                // Running towards target till the player
                if (Vector3.Distance(gameObject.transform.position, positionToAttack.gameObject.transform.position) > 5.0f && presentState == enemyState.Runing && runningPlayer)
                {
                    // MoveTowards never overshoots the attack point, but the 5-unit check above
                    // stops the tank before it gets there.
                    transform.position = Vector3.MoveTowards(transform.position, positionToAttack.transform.position, frame_speed);
                }
                else
                {
                    
                    if (runningPlayer)
                    {
                        runningPlayer = !runningPlayer;
                        // Looking towards target point
                        gameObject.transform.LookAt(targetToLookAt.transform.position);
                    }
                    // The first in-range frame fires at once; later shots wait for timer to exceed
                    // timeToAttackAgain plus one more frame. With a value of 2, shots come roughly
                    // every 2 s.
                    if (!attackTarget)
                    {
                        presentState = enemyState.Attacking;
                        attackTarget = true;
                        timer = 0.0f;
                        LightOfGunON();
                        AttackTarget();
                    }
                    else
                    {
                        timer = timer + Time.deltaTime;

                        if (timer > timeToAttackAgain)
                        {
                            attackTarget = false;
                        }
                    }
                }

                // Attacking lasts only until the shoot clip can start. If Tank_Shoot is still
                // playing from the last shot, the state waits; otherwise it plays the clip,
                // flashes, optionally plays the sound, and moves to Standing in the same frame.
                if (presentState == enemyState.Attacking)
                {
                    if (!animation.IsPlaying("Tank_Shoot"))
                    {
                        animation.Play("Tank_Shoot");
                        LightOfGunON();
                        // A Sound preference of 1 means sound is on; the key is read with no
                        // default here, so an unset key counts as off.
                        if (PlayerPrefs.GetInt("Sound") == 1)
                        {
                            audio.PlayOneShot(audioClip);
                        }
                        // Queues the idle clip to start when Tank_Shoot ends, so the tank does not
                        // freeze on the last shoot frame.
                        animation.PlayQueued("Tank_Idle");
                        presentState = enemyState.Standing;
                    }
                }
                else if (presentState == enemyState.Runing)
                {
                    if (!animation.IsPlaying("Tank_Running"))
                    {
                        animation.Play("Tank_Running");
                    }
                }
            }
        }
        else
        {
            if (!playOnce)
            {
                playOnce = true;
                fireOnDestroy.SetActive(true);
            }
        }

    }
    void AttackTarget()            
    {
        // Looks up the controller by tag on every shot and sends the damage amount.
        // DontRequireReceiver means nothing is raised if no component there handles TargetObject.
        GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("TargetObject", tankDamageOnTarget, SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// Waits 0.02 s, shows the flash object for 0.02 s, then hides it again.
    /// </summary>
    public IEnumerator LightOnForGun()
    {
        Debug.Log("lightOfGunOnCalled");
        yield return new WaitForSeconds(0.02f);
        lightOfGun.SetActive(true);
        yield return new WaitForSeconds(0.02f);
        lightOfGun.SetActive(false);
    }

    public void LightOfGunON()             
    {
        StartCoroutine(LightOnForGun());
    }
    /// <summary>
    /// Kills the tank only once, so the shared wave kill count rises by exactly one per tank. The
    /// Wave1Killed tag keeps searches for objects tagged Wave1 from finding it.
    /// </summary>
    void GetDamageByRocket()
    {
        Debug.Log("Got Hitted");

        if (!KilledStatusOfEnemy)
        {
            KilledStatusOfEnemy = true;
            gameObject.tag = "Wave1Killed";
            WaveController.TotalSoildersKilled++;
        }
    }
}
