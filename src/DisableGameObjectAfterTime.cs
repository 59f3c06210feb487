/*
 * On the first Update after the object is enabled, plays gateOpenSound if the Sound preference is
 * 1. It then switches the object off once timeToDisable seconds of real time have passed, a clock
 * Time.timeScale doesn't slow. The flag is reset before switching off, so enabling the object
 * again repeats both steps.
 */
using UnityEngine;

public class DisableGameObjectAfterTime : MonoBehaviour {
    public float timeToDisable;
   private float tempTime;
    private bool tempTimeStart;
    public AudioClip gateOpenSound;
	// Use this for initialization
	void Start () {
        tempTimeStart = true;
        tempTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
        if(tempTimeStart)
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                audio.PlayOneShot(gateOpenSound);
            }
            tempTimeStart = false;
            tempTime = Time.realtimeSinceStartup;
        }
        else
        {
            if (Time.realtimeSinceStartup - tempTime > timeToDisable)
            {
                tempTimeStart = true;
                this.gameObject.SetActive(false);
            }
        }
	}
}
