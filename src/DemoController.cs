/*
 * A click on the start button stores a flag to skip the tutorial, then loads scene 1
 * asynchronously and shows the progress on a slider.
 */
using UnityEngine;

public class DemoController : MonoBehaviour
{
    public GameObject StartGameButton, SliderObject;

    public UISlider ProgressSlider;
    public GameObject adsObj;

    AsyncOperation async;

    bool loading = false;
    // Use this for initialization
    void Start()
    {

        loading = false;

        SliderObject.SetActive(false);
        UIEventListener.Get(StartGameButton).onClick += MyClick;


    }
    void MyClick(GameObject Go)
    {
        if (Go.name == StartGameButton.name)
        {
            PlayerPrefs.SetInt("DontShowTutorial", 1);

            SliderObject.SetActive(true);
            async = Application.LoadLevelAsync(1);
            loading = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (loading)
        {
            // Async load progress stops at 0.9 until the scene activates, so dividing by 0.9 maps
            // it onto 0 to 1. For example, 0.45 becomes 0.5.
            ProgressSlider.sliderValue = (async.progress / 0.9f);
        }
    }
}
