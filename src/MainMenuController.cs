/*
 * Drives the main menu. It restores the sound toggle from PlayerPrefs, sets the stage and level
 * numbers through Constants, and handles the play, tutorial, sound and more-games buttons by name.
 * Play loads scene 2 when the DontShowTutorial preference is 0 and scene 1 otherwise. Both loads
 * run asynchronously and feed the progress bar each frame.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    public GameObject playButton, moreGamesButton,soundOnButton,soundOffButton;
    public GameObject ShowTutorialButton;
    public UISlider progressBar;
    public AudioSource[] audioListener;
   AsyncOperation async;
   bool loading = false;

    void Start()
    {
        // A default of 1 makes first runs start with sound on. Writing the value back lets scripts
        // that read Sound with no default, and so get 0 when it is unset, see 1.
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundOnButton.SetActive(true);
            soundOffButton.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            soundOnButton.SetActive(false);
            soundOffButton.SetActive(true);
        }

        Constants.SetStageAndLevelNumber();
        
        loading = false;
        progressBar.gameObject.SetActive(false);
        UIEventListener.Get(playButton).onClick += MyClick;
        UIEventListener.Get(moreGamesButton).onClick += MyClick;
        UIEventListener.Get(soundOnButton).onClick += MyClick;
        UIEventListener.Get(soundOffButton).onClick += MyClick;
        UIEventListener.Get(ShowTutorialButton).onClick += MyClick;

        

    }
    void MyClick(GameObject TempGO)
    {
        if(TempGO.name == playButton.name)
        {
            loading = true;
            progressBar.gameObject.SetActive(true);

            // Defaults to 1, so scene 1 loads unless the flag has been saved as 0.
            if (PlayerPrefs.GetInt("DontShowTutorial",1) == 0)
            {
                async = Application.LoadLevelAsync(2);
            }
            else
            {
                async = Application.LoadLevelAsync(1);
            }
        }
        else if (TempGO.name == moreGamesButton.name)
        {
            // Opens the studio's store page in the system browser.
            Application.OpenURL("https://apps.example/developer/example-studio");
        }
        else if (TempGO.name == soundOnButton.name)
        {
            // The on button is shown while sound is on, so clicking it turns sound off and swaps
            // in the off button.
            PlayerPrefs.SetInt("Sound", 0);
            soundOnButton.SetActive(false);
            soundOffButton.SetActive(true);
            UpdateSoundSettings();
        }
        else if (TempGO.name == soundOffButton.name)
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundOffButton.SetActive(false);
            soundOnButton.SetActive(true);
            UpdateSoundSettings();
        }
        else if (TempGO.name == ShowTutorialButton.name)
        {
            loading = true;
            progressBar.gameObject.SetActive(true);
            async = Application.LoadLevelAsync(2);
        }
    }
    /// <summary>
    /// Sets the volume of every AudioSource present at the moment of the call; sources created
    /// later keep their own volume.
    /// </summary>
    void UpdateSoundSettings()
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
    void Update()
    {
        // GetKey is true on every frame the key is held, so holding Escape asks the application to
        // quit.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (loading)
        {
            // Async load progress stops at 0.9 until the scene activates, so dividing by 0.9 fills
            // the bar; 0.45 shows as 0.5.
            progressBar.sliderValue = async.progress / 0.9f;
        }
    }
}
