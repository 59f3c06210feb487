/*
 * Aims an allied soldier at a random live enemy and keeps it firing. In Searching mode it picks
 * one of the objects tagged Wave1; in Attacking mode it faces that target until its tag changes,
 * then searches again. The mode also chooses the animation, and each restart of the squat fire
 * clip brings a sound and a 0.02 s muzzle flash.
 */
using UnityEngine;
using System.Collections;

public class HelpingSoilderController : MonoBehaviour
{
    public enum helperMode { Attacking, Searching}
    helperMode selfMode;
    public AudioClip fireClip;
    GameObject targetToAttack;
    public GameObject lightOfGun;
    // Use this for initialization
    void Start()
    {
        selfMode = helperMode.Searching;
        // With WrapMode.Once the fire clip stops at its end, IsPlaying turns false, and Update
        // restarts it, so the firing rate equals the clip length.
        animation["MR_Fire_squat"].wrapMode = WrapMode.Once;
    }

    // Update is called once per frame
    void Update()
    {
        if (selfMode == helperMode.Searching)
        {
            GameObject[] tempObject = GameObject.FindGameObjectsWithTag("Wave1");
            if (tempObject.Length > 0)
            {
                // The integer Range upper bound is exclusive, so every found enemy, the last one
                // included, can be picked.
                targetToAttack = tempObject[Random.Range(0, tempObject.Length)];
                selfMode = helperMode.Attacking;
            }

        }
        else if (selfMode == helperMode.Attacking)
        {
            // A killed enemy is retagged Wave1Killed, which sends the soldier back to search on
            // this same frame.
            if (targetToAttack.tag == "Wave1")
            {
                transform.LookAt(targetToAttack.transform.position);
            }
            else
            {
                selfMode = helperMode.Searching;
            }
        }

        if (selfMode == helperMode.Searching)
        {
            if (!animation.IsPlaying("MR_IDLE"))
            {
                animation.Play("MR_IDLE");
            }
        }
        else if (selfMode == helperMode.Attacking)
        {
            if (!animation.IsPlaying("MR_Fire_squat"))
            {
                LightOfGunON();
                animation.Play("MR_Fire_squat");
            }
        }
    }
    public IEnumerator LightOnForGun()
    {
        // Sound is played only when the saved preference is 1; an unset key means no sound.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            audio.PlayOneShot(fireClip);
        }
        lightOfGun.SetActive(true);
        yield return new WaitForSeconds(0.02f);
        lightOfGun.SetActive(false);
    }
    public void LightOfGunON()
    {

        StartCoroutine(LightOnForGun());
    }
}
