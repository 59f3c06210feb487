/*
 * Drives the Animation and AudioSource of one enemy from the state that EnemyController keeps on
 * the same object, choosing clip names by the object's name. Each frame it reads enemyType and
 * presentState and cross-fades to the matching loop if that clip isn't already playing. When
 * presentState is Attacking it plays the fire clip and, for gun and rifle, flashes the muzzle
 * light and then writes Standing back, so each Attacking state gives one shot animation. Once
 * EnemyDamage reports the kill, it plays a death clip a single time and marks the state dead.
 */
using UnityEngine;

/// <summary>
/// An AudioSource must exist because Start sets its clip and loop flag and Update plays shots
/// through it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class EnemyAnimationController : MonoBehaviour {
	/// <summary>
	/// Start replaces both references with the components on this same object, so values set in the
	/// inspector are overwritten.
	/// </summary>
	public EnemyController eControllerScript;
    public EnemyDamage eDamage;
    public AudioClip[] audioClips;
    /// <summary>
    /// Guards the death branch so the death clip and the dead state are set on one frame, not
    /// restarted every frame after the kill.
    /// </summary>
    private bool playOnce;
	// Use this for initialization
	void Start () {
        playOnce = false;
		eControllerScript = gameObject.GetComponent<EnemyController>();
        eDamage = gameObject.GetComponent<EnemyDamage>();
        // Only the gun and the rifle get a fire clip set to play once. With WrapMode.Once the clip
        // ends by itself, so IsPlaying turns false and a later Attacking state can start it again.
        if (gameObject.name == "Marine_Troop_rifle")
        {
            this.animation.GetClip("Fire_standing").wrapMode = WrapMode.Once;
            // audioClips is indexed by troop, 0 for the rifle and 1 for the gun, so the gun needs
            // at least two entries.
            this.audio.clip = audioClips[0];
        }
        else if (gameObject.name == "Marine_Troop_gun")
        {
            this.animation.GetClip("MG_TwoHhands_shooting_staying").wrapMode = WrapMode.Once;
            this.audio.clip = audioClips[1];
        }
        this.audio.loop = false;
        
	}
	
	// Update is called once per frame
	void Update () {
        // While EnemyDamage's KilledStatusOfEnemy is false the enemy animates by state; once it is
        // true, the else branch plays the death clip.
        if (!eDamage.KilledStatusOfEnemy)
        {
            // At any time scale other than exactly 1, such as 0 while paused, no new clip is
            // chosen.
            if (Time.timeScale == 1)
            {
                // The gun and rifle branches mirror each other with different clips and sounds. Keep
                // them in step when changing either one.
                if (gameObject.name == "Marine_Troop_gun")
                {
                    // For the Attacking type, presentState picks firing, standing aim or
                    // squatting. EnemyController sets Attacking when a shot is due, and its
                    // coroutine switches between Standing and Sitting.
                    if (eControllerScript.enemyType == EnemyController.EnemyType.Attacking)
                    {
                        if (eControllerScript.presentState == EnemyController.enemyState.Attacking)
                        {
                            // The fire clip starts only when it isn't already running, so a later
                            // Attacking frame doesn't restart a shot in progress.
                            if (!this.animation.IsPlaying("MG_TwoHhands_shooting_staying"))
                            {
                                this.animation.Play("MG_TwoHhands_shooting_staying");
                                // Shows the muzzle light for 0.04 seconds through
                                // EnemyController's coroutine.
                                eControllerScript.LightOfGunON();
                                if (PlayerPrefs.GetInt("Sound") == 1)
                                {
                                    // Any Sound preference other than 1 keeps the shot silent.
                                    this.audio.PlayOneShot(audioClips[1]);
                                }
                                // Queues a cross-fade to the look-around loop so it follows once
                                // the one-shot fire clip ends.
                                this.animation.CrossFadeQueued("MG_Looking_around_staying");
                            }
                            // Inside this branch presentState is Attacking, so the test holds and
                            // the state goes back to Standing. EnemyController then waits out
                            // timeToAttackAgain before it sets Attacking for the next shot.
                            if (eControllerScript.presentState == EnemyController.enemyState.Attacking ||
                                eControllerScript.presentState == EnemyController.enemyState.Standing)
                            {
                                eControllerScript.presentState = EnemyController.enemyState.Standing;
                            }
                        }
                        else if (eControllerScript.presentState == EnemyController.enemyState.Standing)
                        {
                            // Checking the fire clip as well keeps this cross-fade from cutting a
                            // shot short; the queued look-around takes over after the shot.
                            if (!this.animation.IsPlaying("MG_Looking_around_staying") && !this.animation.IsPlaying("MG_TwoHhands_shooting_staying"))
                            {
                                this.animation.CrossFade("MG_Looking_around_staying");
                            }
                        }
                        else if (eControllerScript.presentState == EnemyController.enemyState.Sitting)
                        {
                            // The squat pose waits until a running fire clip has finished.
                            if (!this.animation.IsPlaying("MG_TwoHhands_shooting_staying") && !this.animation.IsPlaying("MG_TwoHands_Squat_pointing"))
                            {
                                this.animation.CrossFade("MG_TwoHands_Squat_pointing");
                            }
                        }
                    }
                    else if (eControllerScript.enemyType == EnemyController.EnemyType.RandomMove)
                    {
                        // RandomMove plays the walk loop whatever presentState holds.
                        if (!this.animation.IsPlaying("MG_Casual_walk"))
                        {
                            this.animation.CrossFade("MG_Casual_walk");
                        }
                    }
                    else if (eControllerScript.enemyType == EnemyController.EnemyType.MoveOnPoints)
                    {
                        // MoveOnPoints animates only while Runing. In any other state the last
                        // clip keeps playing, for example the Idle set on arrival, until the
                        // coroutine changes it.
                        if (eControllerScript.presentState == EnemyController.enemyState.Runing)
                        {
                            if (!this.animation.IsPlaying("MG_Combat_run"))
                            {
                                this.animation.CrossFade("MG_Combat_run");
                            }
                        }
                    }
                    else if (eControllerScript.enemyType == EnemyController.EnemyType.StaticPlace)
                    {
                        // A StaticPlace enemy shows the look-around loop while Idle and keeps its
                        // last clip in other states.
                        if (eControllerScript.presentState == EnemyController.enemyState.Idle)
                        {
                            if (!this.animation.IsPlaying("MG_Looking_around_staying"))
                            {
                                this.animation.CrossFade("MG_Looking_around_staying");
                            }
                        }
                    }

                }
                else if (gameObject.name == "Marine_Troop_rifle")
                {
                    if (eControllerScript.enemyType == EnemyController.EnemyType.Attacking)
                    {
                        if (eControllerScript.presentState == EnemyController.enemyState.Attacking)
                        {
                            if (!this.animation.IsPlaying("Fire_standing"))
                            {
                                this.animation.Play("Fire_standing");
                                eControllerScript.LightOfGunON();
                                if (PlayerPrefs.GetInt("Sound") == 1)
                                {
                                    this.audio.PlayOneShot(audioClips[0]);
                                }
                                this.animation.CrossFadeQueued("Pointing_standing");
                            }
                            if (eControllerScript.presentState == EnemyController.enemyState.Attacking ||
                                eControllerScript.presentState == EnemyController.enemyState.Standing)
                            {
                                eControllerScript.presentState = EnemyController.enemyState.Standing;
                            }
                        }
                        else if (eControllerScript.presentState == EnemyController.enemyState.Standing)
                        {
                            if (!this.animation.IsPlaying("Pointing_standing") && !this.animation.IsPlaying("Fire_standing"))
                            {
                                this.animation.CrossFade("Pointing_standing");
                            }
                        }
                        else if (eControllerScript.presentState == EnemyController.enemyState.Sitting)
                        {
                            if (!this.animation.IsPlaying("LookingAround_Squat") && !this.animation.IsPlaying("Fire_standing"))
                            {
                                this.animation.CrossFade("LookingAround_Squat");
                            }
                        }
                    }
                    else if (eControllerScript.enemyType == EnemyController.EnemyType.RandomMove)
                    {
                        if (!this.animation.IsPlaying("Walking"))
                        {
                            this.animation.CrossFade("Walking");
                        }
                    }
                    else if (eControllerScript.enemyType == EnemyController.EnemyType.MoveOnPoints)
                    {
                        if (eControllerScript.presentState == EnemyController.enemyState.Runing)
                        {
                            if (!this.animation.IsPlaying("Run"))
                            {
                                this.animation.CrossFade("Run");
                            }
                        }
                    }
                    else if (eControllerScript.enemyType == EnemyController.EnemyType.StaticPlace)
                    {
                        if (eControllerScript.presentState == EnemyController.enemyState.Idle)
                        {
                            if (!this.animation.IsPlaying("Pointing_standing"))
                            {
                                this.animation.CrossFade("Pointing_standing");
                            }
                        }
                    }

                }
                else if (gameObject.name == "Marine_Troop_RocketGun")
                {
                    // The rocket troop ignores enemyType, keys only on presentState, and plays no
                    // shot sound or muzzle light here.
                    if (eControllerScript.presentState == EnemyController.enemyState.Attacking)
                    {
                        if (!this.animation.IsPlaying("MRG_Fire_standing"))
                        {
                            // Setting Idle before the clip runs means the next frame won't start
                            // the shot again. EnemyController's ChangeStateIfAttacking later turns
                            // Idle into Standing.
                            eControllerScript.presentState = EnemyController.enemyState.Idle;
                            this.animation.Play("MRG_Fire_standing");
                            // The pointing pose is queued to play after the fire clip ends.
                            this.animation.PlayQueued("MRG_Pointing_standing");
                        }
                    }
                    else if (eControllerScript.presentState == EnemyController.enemyState.Runing)
                    {
                        if (!this.animation.IsPlaying("MRG_Run"))
                        {
                            this.animation.Play("MRG_Run");
                        }
                    }
                }
            }
        }
        else
        {
            if (!playOnce)
            {
                playOnce = true;
                if (gameObject.name == "Marine_Troop_gun")
                {
                    // Each troop plays its own death clip; an object with another name plays none
                    // but is still marked dead.
                    this.animation.Play("MG_Die_on_belt");
                }
                else if (gameObject.name == "Marine_Troop_rifle")
                {
                    this.animation.Play("Daying_on_belt");
                }
                else if (gameObject.name == "Marine_Troop_RocketGun")
                {
                    this.animation.Play("MRG_Daying_on_belt");
                }
                // EnemyController.Update stops moving this enemy as well, since it checks the same
                // kill flag.
                eControllerScript.presentState = EnemyController.enemyState.dead;
            }
        }
    }
}
