using UnityEngine;

public class BgMusicSetting : MonoBehaviour {
    public AudioSource audioSource;
	
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Polled each frame, so a change to the "Sound" pref applies at once. Only 1 means on.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            if (audioSource.volume != 0.5f)
                audioSource.volume = 0.5f;
        }
        else
        {
            if (audioSource.volume > 0)
                audioSource.volume = 0f;
        }
	}
}
