/*
 * Holds the current stage and level in static fields. SetStageAndLevelNumber loads them from
 * PlayerPrefs; a missing key reads as 0, so on a first run 1 is stored and used.
 */
using UnityEngine;

public class Constants : MonoBehaviour {
    public static int StageNo=1;
    public static int LevelNo=1;
   public static void SetStageAndLevelNumber()
	{
        if (PlayerPrefs.GetInt("StageNo") == 0)
        {

            PlayerPrefs.SetInt("StageNo", 1);
            StageNo = PlayerPrefs.GetInt("StageNo");
        }
        else
        {
            StageNo = PlayerPrefs.GetInt("StageNo");
        }
        if (PlayerPrefs.GetInt("LevelNo") == 0)
        {

            PlayerPrefs.SetInt("LevelNo", 1);
            LevelNo = PlayerPrefs.GetInt("LevelNo");
        }
        else
        {
            LevelNo = PlayerPrefs.GetInt("LevelNo");
        }
	}
}
