/*
 * Moves one enemy and fires at a chosen player or the target truck, using enemyType as the mode
 * and presentState as the step within it. A MoveOnPoints enemy runs from startPosition to
 * endPosition, then on to positionToAttack, and switches to Attacking there. While its target's
 * EnableEnemyShoot.shootEnable is false it wanders as RandomMove instead, and it runs again once
 * the flag is true. In Attacking mode a coroutine switches between Standing and Sitting, Update
 * fires on a Standing frame once the cooldown has passed, and EnemyAnimationController plays the
 * clips and sets Attacking back to Standing. Damage goes as messages to the object tagged
 * UIController.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {
    /// <summary>
    /// Start finds it by the UIController tag. It supplies the Players array and receives the
    /// damage messages.
    /// </summary>
    public GameObject PlayControllerObject;
	public GameObject lightOfGun;
	/// <summary>
	/// If its name is Player1Position to Player4Position, Start replaces it with Players[0] to
	/// Players[3] from GamePlayController and reads EnableEnemyShoot from that player. AttackTarget
	/// then matches its name, ExampleCharacter1 to 4 or TargetTruck, to choose the damage message.
	/// </summary>
	public GameObject targetToLookAt;
    public GameObject positionToAttack;
    /// <summary>
    /// The current destination while running. It becomes positionToAttack after the first leg; for
    /// RandomMove it is set to startPosition and is the center of the wander area.
    /// </summary>
    public GameObject endPosition;
	public GameObject fireEffect;
	public GameObject startPosition;
	/// <summary>
	/// Units per second while running; wandering uses a third of it.
	/// </summary>
	public float speed=10f;
    public EnemyType enemyType = EnemyType.MoveOnPoints;
    /// <summary>
    /// Half the side of the square around endPosition in which wander points are picked, on x and z
    /// only.
    /// </summary>
    public float Radius=10f;
	public float timeToAttackAgain;
	private float timer;
    public bool attackTargetWarning = true;
    public enemyState  presentState;
    public EnemyDamage eDamage;
    public bool runningPlayer;
    public enum EnemyType  {RandomMove,MoveOnPoints,StaticPlace,Attacking};
    public enum enemyState  {Runing,Attacking,Standing,Idle,dead,Walking,Sitting };
    /// <summary>
    /// True from a shot until timer passes timeToAttackAgain; while it is true, a Standing enemy
    /// doesn't fire.
    /// </summary>
    private bool attackTarget = true;
    private Vector3 randomPosition;

    private EnemyType orignalEnemyType;
    /// <summary>
    /// Read from the chosen player. Its shootEnable decides whether this enemy runs in to attack or
    /// wanders.
    /// </summary>
    private EnableEnemyShoot enableShoot;
    /// <summary>
    /// Start assigns all six damage values again, so its numbers replace any set in the inspector.
    /// </summary>
    public float gunDamageOnPlayer = .2f;
    public float rifleDamageOnPlayer = .3f;
    public float rocketDamageOnPlayer = .4f;

    public float gunDamageOnTarget = .1f;
    public float rifleDamageOnTarget = .2f;
    public float rocketDamageOnTarget = .5f;
	// Use this for initialization
	void Start () {
        gunDamageOnPlayer = .2f;
        rifleDamageOnPlayer =  .3f;
        rocketDamageOnPlayer =  .4f;

         gunDamageOnTarget = .1f;
         rifleDamageOnTarget = .2f;
         rocketDamageOnTarget = .5f;
        PlayControllerObject = GameObject.FindGameObjectWithTag("UIController");
        orignalEnemyType = enemyType;
        eDamage = gameObject.GetComponent<EnemyDamage>();
        if (enemyType == EnemyType.MoveOnPoints)
        {
            presentState = enemyState.Runing;
            runningPlayer = true;
            randomPosition = endPosition.transform.position;
        }
        else if (enemyType == EnemyType.RandomMove)
        {
                endPosition = startPosition;
                // Example: with Radius 10, the first wander point lies up to 10 units from
                // startPosition along x and along z, at the same height.
                randomPosition = endPosition.transform.position + new Vector3(Random.Range(-Radius, Radius), 0, Random.Range(-Radius, Radius));
        }
        // There is no cooldown at the start, so an Attacking enemy fires on its first Standing
        // frame.
        attackTarget = false;
        timer = 0f;
        // Update reads enableShoot for every type except StaticPlace, so those types need
        // targetToLookAt named as one of the four player positions.
        if (targetToLookAt)
        {
            if (targetToLookAt.name == "Player1Position")
            {
                targetToLookAt = PlayControllerObject.GetComponent<GamePlayController>().Players[0];
                enableShoot = targetToLookAt.GetComponent<EnableEnemyShoot>();
            }
            else if (targetToLookAt.name == "Player2Position")
            {
                targetToLookAt = PlayControllerObject.GetComponent<GamePlayController>().Players[1];
                enableShoot = targetToLookAt.GetComponent<EnableEnemyShoot>();
            }
            else if (targetToLookAt.name == "Player3Position")
            {
                targetToLookAt = PlayControllerObject.GetComponent<GamePlayController>().Players[2];
                enableShoot = targetToLookAt.GetComponent<EnableEnemyShoot>();
            }
            else if (targetToLookAt.name == "Player4Position")
            {

                targetToLookAt = PlayControllerObject.GetComponent<GamePlayController>().Players[3];
                enableShoot = targetToLookAt.GetComponent<EnableEnemyShoot>();
            }
        }
        
        // Snaps to startPosition; a MoveOnPoints enemy then turns to face its first destination.
        gameObject.transform.position = startPosition.transform.position;
        if (enemyType == EnemyType.MoveOnPoints)
        {
            transform.LookAt(endPosition.gameObject.transform.position);
        }

        // Started once here; the coroutine then starts itself again at the end of each pass.
        StartCoroutine(ChangeStateIfAttacking());
    }
	
	// Update is called once per frame
	void Update () {
        if (!eDamage.KilledStatusOfEnemy)
        {
            if (Time.timeScale == 1)
            {
                if (enemyType == EnemyType.MoveOnPoints)
                {
                    // Distance allowed this frame, e.g. speed 10 at 0.02 s per frame gives 0.2
                    // units.
                    float travelSpeed = speed * Time.deltaTime;
                    // Runs until within 0.5 units of endPosition. Arriving there, or being in any
                    // state other than Runing, leads to the arrival logic below.
                    if (Vector3.Distance(gameObject.transform.position, endPosition.gameObject.transform.position) > .5f && presentState == enemyState.Runing)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, endPosition.transform.position, travelSpeed);
                    }
                    else
                    {

                        if (enableShoot.shootEnable)
                        {
                            // At positionToAttack the enemy faces its target and becomes Attacking
                            // in Idle, which the coroutine turns into Standing. At the first
                            // destination it takes positionToAttack as the next destination and
                            // runs on.
                            if (endPosition == positionToAttack)
                            {
                                runningPlayer = !runningPlayer;
                                gameObject.transform.LookAt(targetToLookAt.transform.position);
                                enemyType = EnemyType.Attacking;
                                presentState = enemyState.Idle;
                            }
                            else
                            {
                                endPosition = positionToAttack;
                                transform.LookAt(endPosition.gameObject.transform.position);
                            }
                        }
                        else
                        {
                            // Without a shot the enemy wanders around endPosition until
                            // shootEnable turns true.
                            enemyType = EnemyType.RandomMove;
                        }
                    }
                }
                else if (enemyType == EnemyType.RandomMove)
                {
                    if (!enableShoot.shootEnable)
                    {
                        // Wandering moves at a third of speed; speed 10 gives about 3.33 units per
                        // second.
                        float travelSpeed = (speed / 3) * Time.deltaTime;

                        // Once within 1 unit of the wander point, a new point is picked around
                        // endPosition.
                        if (Vector3.Distance(gameObject.transform.position, randomPosition) > 1f)
                        {

                            transform.position = Vector3.MoveTowards(transform.position, randomPosition, travelSpeed);
                            gameObject.transform.LookAt(randomPosition);
                        }
                        else
                        {
                            randomPosition = endPosition.transform.position + new Vector3(Random.Range(-Radius, Radius), 0, Random.Range(-Radius, Radius));
                        }
                    }
                    else
                    {

                        // Runs again toward endPosition, which may already be positionToAttack, so
                        // on arrival it becomes Attacking if shootEnable is still true.
                        enemyType = EnemyType.MoveOnPoints;
                        presentState = enemyState.Runing;
                        runningPlayer = true;
                        gameObject.transform.LookAt(endPosition.transform.position);
                    }
                }
                else if (enemyType == EnemyType.StaticPlace)
                {
                }
                else if (enemyType == EnemyType.Attacking)
                {
                    // A shot happens only on a Standing frame after the cooldown. Attacking is set
                    // so EnemyAnimationController plays the fire clip, and the damage is sent at
                    // once.
                    if (presentState == enemyState.Standing)
                    {
                        if (!attackTarget)
                        {
                            presentState = enemyState.Attacking;
                            attackTarget = true;
                            timer = 0f;
                            AttackTarget();
                        }
                    }
                    else if (presentState == enemyState.Sitting)
                    {
                    }
                    if (attackTarget)
                    {
                        timer += Time.deltaTime;

                        // Example: with timeToAttackAgain 2, the first Standing frame more than 2
                        // seconds after a shot fires again. Sitting frames advance the timer but
                        // don't fire.
                        if (timer > timeToAttackAgain)
                        {
                            attackTarget = false;
                        }
                    }

                    // Losing the shot drops the enemy to RandomMove, which switches back to
                    // MoveOnPoints once shootEnable returns.
                    if (!enableShoot.shootEnable)
                    {
                        enemyType = EnemyType.RandomMove;
                    }
                }
            }
        }
	}
	/// <summary>
	/// Spawns the fire effect at the muzzle, then picks the damage message from this object's name
	/// and the target's name; a pair not listed sends no damage. The rocket troop also sends
	/// LaunchRocketNow to its own object.
	/// </summary>
	void AttackTarget()
	{
        if (fireEffect)
        {
            GameObject tempObject = (GameObject)Instantiate(fireEffect, lightOfGun.transform.position, lightOfGun.transform.rotation);
            // The effect is given the name of the target's parent, so targetToLookAt needs a
            // parent transform.
            tempObject.SendMessage("MoveEffect", targetToLookAt.transform.parent.name, SendMessageOptions.DontRequireReceiver);
        }
        if (this.gameObject.name == "Marine_Troop_gun")
        {
            if (targetToLookAt.name == "ExampleCharacter1")
            {
                // Example: a gun troop aiming at ExampleCharacter1 sends Player1Damaged with 0.2.
                PlayControllerObject.SendMessage("Player1Damaged", gunDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter2")
            {
                PlayControllerObject.SendMessage("Player2Damaged", gunDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter3")
            {
                PlayControllerObject.SendMessage("Player3Damaged", gunDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter4")
            {
                PlayControllerObject.SendMessage("Player4Damaged", gunDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "TargetTruck")
            {
                PlayControllerObject.SendMessage("TargetObject", gunDamageOnTarget, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (this.gameObject.name == "Marine_Troop_rifle")
        {
            if (targetToLookAt.name == "ExampleCharacter1")
            {
                PlayControllerObject.SendMessage("Player1Damaged", rifleDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter2")
            {
                PlayControllerObject.SendMessage("Player2Damaged", rifleDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter3")
            {
                PlayControllerObject.SendMessage("Player3Damaged", rifleDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter4")
            {
                PlayControllerObject.SendMessage("Player4Damaged", rifleDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "TargetTruck")
            {
                PlayControllerObject.SendMessage("TargetObject", rifleDamageOnTarget, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (this.gameObject.name == "Marine_Troop_RocketGun")
        {
            if (targetToLookAt.name == "ExampleCharacter1")
            {
                gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.DontRequireReceiver);
                PlayControllerObject.SendMessage("Player1Damaged", rocketDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter2")
            {
                gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.DontRequireReceiver);
                PlayControllerObject.SendMessage("Player2Damaged", rocketDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter3")
            {
                gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.DontRequireReceiver);
                PlayControllerObject.SendMessage("Player3Damaged", rocketDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "ExampleCharacter4")
            {
                gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.DontRequireReceiver);
                PlayControllerObject.SendMessage("Player4Damaged", rocketDamageOnPlayer, SendMessageOptions.DontRequireReceiver);
            }
            else if (targetToLookAt.name == "TargetTruck")
            {
                gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.DontRequireReceiver);
                PlayControllerObject.SendMessage("TargetObject", rocketDamageOnTarget, SendMessageOptions.DontRequireReceiver);
            }
        }
	}
    /// <summary>
    /// Shows the muzzle light for 0.04 s of scaled time, then hides it.
    /// </summary>
    public IEnumerator LightOnForGun()
    {
        lightOfGun.SetActive(true);
        yield return new WaitForSeconds(0.04f);
        lightOfGun.SetActive(false);
    }
	public void LightOfGunON()
	{
		StartCoroutine(LightOnForGun());
	}


    /// <summary>
    /// Hitting an Untagged object picks a new wander point, so a wandering enemy stops pushing
    /// toward a blocked point. Only RandomMove uses that point.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.transform.gameObject.tag == "Untagged")
        {
            randomPosition = endPosition.transform.position + new Vector3(Random.Range(-Radius, Radius), 0, Random.Range(-Radius, Radius));
        }
    }
    

    /// <summary>
    /// While the type is Attacking, reads presentState once per pass. Sitting waits 1 s and then
    /// stands, Standing waits 2 s and then sits, and Idle stands at once and then waits 2 s. Every
    /// pass then waits 1 s more and starts a new pass. With no other changes, Standing lasts 3 s
    /// and Sitting 2 s. The state can change during a wait, for example through firing, and the
    /// value set after the wait overwrites it.
    /// </summary>
    IEnumerator ChangeStateIfAttacking()
    {
        if (enemyType == EnemyType.Attacking)
        {
            if (presentState == enemyState.Sitting)
            {
                yield return new WaitForSeconds(1f);
                presentState = enemyState.Standing;

            }
            else if (presentState == enemyState.Standing)
            {
                yield return new WaitForSeconds(2f);
                presentState = enemyState.Sitting;

            }
            else if (presentState == enemyState.Idle)
            {
                presentState = enemyState.Standing;

                yield return new WaitForSeconds(2f);

            }

        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(ChangeStateIfAttacking());
    }
}
