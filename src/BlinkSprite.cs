/*
 * Blinks thisSprite after BlinkSpriteMethod starts a run. Update adds up frame time, and each time
 * the total passes timeToBlink it flips the sprite's active state and counts each show. Start
 * hides the sprite first.
 */
using UnityEngine;

public class BlinkSprite : MonoBehaviour {
    private float timeOfStart;
    private bool startBlink;
    public GameObject thisSprite;
    public float timeToBlink=0.5F;
    private int counter;
    public GameObject ShowMsgObject;
	// Use this for initialization
	void Start () {
        thisSprite.SetActive(false);
        counter = 0;
        startBlink = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (startBlink)
        {
            if (timeOfStart > timeToBlink)
            {
                if (thisSprite.activeSelf)
                {
                    thisSprite.SetActive(false);
                    // The hide after the fourth show ends the run: shows bring counter to 1, 2, 3
                    // and 4, and this test passes only at 4.
                    if (counter > 3)
                    {
                        startBlink = false;
                        timeOfStart = 0F;
                        counter = 0;
                    }
                }
                else
                {
                    thisSprite.SetActive(true);
                    counter++;
                }
                
                
                timeOfStart = 0F;
            }
            else
            {
                timeOfStart = timeOfStart + Time.deltaTime;
            }
        }
       
        
	}
    private void BlinkSpriteMethod()
    {
        // A call made while a run is going is ignored, so it doesn't restart the count.
        if (!startBlink)
        {
            timeOfStart = 0F;
            startBlink = true;
            counter = 0;
        }
    }
}
