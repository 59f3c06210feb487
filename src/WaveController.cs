using UnityEngine;

/// <summary>
/// Counts the wave's kills. Sits on each level's object, so it starts with the level: the count
/// starts at 0, and when it reaches the number of Wave1 enemies the level started with, the
/// level-up panel shows once and the next level is saved, never past 5.
/// </summary>
public class WaveController : MonoBehaviour
{
    public static int TotalSoildersKilled;
    public GameObject levelUpPanel;
    private int totalSoilders;
    private bool levelCompleted;

    void Start()
    {
        TotalSoildersKilled = 0;
        totalSoilders = GameObject.FindGameObjectsWithTag("Wave1").Length;
        levelCompleted = false;
    }

    void Update()
    {
        if (!levelCompleted && TotalSoildersKilled >= totalSoilders)
        {
            levelCompleted = true;
            levelUpPanel.SetActive(true);
            if (Constants.LevelNo < 5)
            {
                Constants.LevelNo++;
            }
            PlayerPrefs.SetInt("LevelNo", Constants.LevelNo);
        }
    }
}
