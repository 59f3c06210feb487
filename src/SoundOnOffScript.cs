/*
 * On scene start, sets every AudioSource found at that moment to full volume when Sound is 1, and
 * silences them otherwise, including when the key was never saved.
 */
using UnityEngine;

public class SoundOnOffScript : MonoBehaviour
{
    public AudioSource[] audioListener;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            audioListener = FindObjectsOfType<AudioSource>();

            for (int i = 0; i < audioListener.Length; i++)
            {
                audioListener[i].volume = 1;
            }
        }
        else
        {
            
            audioListener = FindObjectsOfType<AudioSource>();

            for (int i = 0; i < audioListener.Length; i++)
            {
                audioListener[i].volume = 0;
            }
        }
    }
}
