/*
 * Runs the play scene for a squad of four player slots. At start it picks the level layout, places
 * the four player objects and activates the first slot, then routes every on-screen button through
 * one click handler. Weapon, zoom and shoot buttons forward a message to the tempForReferenceGO
 * entry of the selected slot, while the player buttons switch which slot is shown. Damage arrives
 * by message per slot, lowers a health value out of 100, and feeds the damage bars on each
 * unpaused frame. Any health reaching 0 opens the game over panel and pauses time, and pausing and
 * game over also call the ads controller.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// MyClick matches clicks on these by GameObject name, so each button needs a distinct name or
    /// the first matching branch takes the click.
    /// </summary>
    public GameObject pauseButton, resumeButton, replayButton, mainMenuButton, pausePanel;
    public GameObject playerControlObject;
    public GameObject changeWeaponButton, shootButton, zoomButton;
    public GameObject player1Button, player2Button, player3Button, player4Button;
    /// <summary>
    /// Indexed by slot 0 to 3; each entry receives BlinkSpriteMethod when that slot takes damage.
    /// </summary>
    public GameObject[] blinkObject;
    public GameObject mainMenuFromLosePanel, mainMenuFromLevelUp, nextLevelButton, retryLevelButton;
    public UISlider player1DamageBar, player2DamageBar, player3DamageBar, player4DamageBar;
    public GameObject gameOverPanel;

    /// <summary>
    /// selectedPlayerSprites, Players and DisablePlayers are used in parallel by index, and the
    /// selection loops run over selectedPlayerSprites.Length, so the other two must be at least as
    /// long.
    /// </summary>
    public GameObject[] selectedPlayerSprites;
    public GameObject[] Players;
    public GameObject[] DisablePlayers;
    /// <summary>
    /// Per-slot receivers of the Shoot, Zoom, ChangeWeapon and DisableZoom messages, indexed by
    /// selectedPlayer.
    /// </summary>
    public GameObject[] tempForReferenceGO;
    /// <summary>
    /// Set the first time any health reaches 0; it keeps the game over sound, panel and ad from
    /// repeating.
    /// </summary>
    bool GameOver = false;
    /// <summary>
    /// Index of the active slot, 0 to 3; starts at 0 in Start.
    /// </summary>
    int selectedPlayer;

    public GameObject[] playerUnderAttackSprite;
    public AudioClip gateClosingSound;
    /// <summary>
    /// Start reads the first four entries of PlayersObjects and PlayerPositions, so each needs at
    /// least four.
    /// </summary>
    public GameObject[] PlayersObjects;
    public GameObject[] PlayerPositions;
    /// <summary>
    /// One four-entry position set per level; Start copies the set for the current level into
    /// PlayerPositions.
    /// </summary>
    public GameObject[] Level1PlayerPositions, Level2PlayerPositions, Level3PlayerPositions, Level4PlayerPositions, Level5PlayerPositions;
    /// <summary>
    /// Entries 0 to 4 are activated for levels 1 to 5 and entry 5 for the demo scene, so six are
    /// needed.
    /// </summary>
    public GameObject[] Levels;
    public int levelno;



    public GameObject SecondPlayerPanelDemo;
    public GameObject changeWeaponDemo;
    public GameObject zoomWeaponDemo;
    public GameObject displayPlayerNameUnderAttack;
    /// <summary>
    /// Health thresholds per slot for the next under-attack message; they start at 100 and step
    /// down as messages are shown.
    /// </summary>
    public float lastMsgPlayer1 = 100, lastMsgPlayer2 = 100, lastMsgPlayer3 = 100, lastMsgPlayer4 = 100;
    void Start()
    {
        lastMsgPlayer1 = 100;
        lastMsgPlayer2 = 100;
        lastMsgPlayer3 = 100;
        lastMsgPlayer4 = 100;
        GameOver = false;
        // Every button feeds the same MyClick, which works out the button from its name.
        UIEventListener.Get(zoomButton).onClick += MyClick;
        UIEventListener.Get(shootButton).onClick += MyClick;
        UIEventListener.Get(changeWeaponButton).onClick += MyClick;

        UIEventListener.Get(resumeButton).onClick += MyClick;
        UIEventListener.Get(replayButton).onClick += MyClick;
        UIEventListener.Get(mainMenuButton).onClick += MyClick;
        UIEventListener.Get(pauseButton).onClick += MyClick;

        UIEventListener.Get(player1Button).onClick += MyClick;
        UIEventListener.Get(player2Button).onClick += MyClick;
        UIEventListener.Get(player3Button).onClick += MyClick;
        UIEventListener.Get(player4Button).onClick += MyClick;
        UIEventListener.Get(mainMenuFromLosePanel).onClick += MyClick;
        UIEventListener.Get(mainMenuFromLevelUp).onClick += MyClick;
        UIEventListener.Get(nextLevelButton).onClick += MyClick;
        UIEventListener.Get(retryLevelButton).onClick += MyClick;

        // Time.timeScale is global and survives scene loads, so without this reset a replay or
        // return after pausing or game over would start frozen.
        Time.timeScale = 1.0f;
        pausePanel.SetActive(false);
      
        // The demo scene is checked first. It uses the level 5 positions but activates Levels[5].
        // A LevelNo outside 1 to 5 copies no positions and activates no level, leaving
        // PlayerPositions as set in the inspector.
        if(Application.loadedLevelName == "Game Play Scene Demo")
        {
            PlayerPositions[1] = Level5PlayerPositions[1];
            PlayerPositions[2] = Level5PlayerPositions[2];
            PlayerPositions[3] = Level5PlayerPositions[3];
            PlayerPositions[0] = Level5PlayerPositions[0];
            Levels[5].SetActive(true);
        }
        else if(Constants.LevelNo == 1)
        {
            PlayerPositions[1] = Level1PlayerPositions[1];
            PlayerPositions[2] = Level1PlayerPositions[2];
            PlayerPositions[3] = Level1PlayerPositions[3];
            PlayerPositions[0] = Level1PlayerPositions[0];
            Levels[0].SetActive(true);
          
        }
        else if (Constants.LevelNo == 2)
        {
            PlayerPositions[1] = Level2PlayerPositions[1];
            PlayerPositions[2] = Level2PlayerPositions[2];
            PlayerPositions[3] = Level2PlayerPositions[3];
            PlayerPositions[0] = Level2PlayerPositions[0];
            Levels[1].SetActive(true);
           
        }
        else if (Constants.LevelNo == 3)
        {
            PlayerPositions[1] = Level3PlayerPositions[1];
            PlayerPositions[2] = Level3PlayerPositions[2];
            PlayerPositions[3] = Level3PlayerPositions[3];
            PlayerPositions[0] = Level3PlayerPositions[0];
            Levels[2].SetActive(true);
           
        }
        else if (Constants.LevelNo == 4)
        {
            PlayerPositions[1] = Level4PlayerPositions[1];
            PlayerPositions[2] = Level4PlayerPositions[2];
            PlayerPositions[3] = Level4PlayerPositions[3];
            PlayerPositions[0] = Level4PlayerPositions[0];
            Levels[3].SetActive(true);
           
        }
        else if (Constants.LevelNo == 5)
        {
            PlayerPositions[1] = Level5PlayerPositions[1];
            PlayerPositions[2] = Level5PlayerPositions[2];
            PlayerPositions[3] = Level5PlayerPositions[3];
            PlayerPositions[0] = Level5PlayerPositions[0];
            Levels[4].SetActive(true);
            
        }
        // Activates slot 0 and its highlight sprite, and shows the disabled overlay for every
        // other slot.
        selectedPlayer = 0;
        for (int i = 0; i < selectedPlayerSprites.Length; i++)
       {
            if (i == selectedPlayer)
            {
                Players[i].SetActive(true);
                selectedPlayerSprites[i].SetActive(true);
                DisablePlayers[i].SetActive(false);
            }
            else
            {
                Players[i].SetActive(false);
                selectedPlayerSprites[i].SetActive(false);
                DisablePlayers[i].SetActive(true);
            }
        }

        // Copies both position and rotation, so each player object takes the placement and facing
        // of its level spot.
        for (int i = 0; i < 4; i++)
        {
            PlayersObjects[i].transform.position = PlayerPositions[i].transform.position;
            PlayersObjects[i].transform.rotation = PlayerPositions[i].transform.rotation;
        }
    }

    void MyClick(GameObject tempGO)
    {
        if (tempGO.name == player1Button.name)
        {
            // DisableZoom goes to the old slot before selectedPlayer changes; sending it after
            // would reach the newly chosen slot instead.
            tempForReferenceGO[selectedPlayer].SendMessage("DisableZoom", SendMessageOptions.DontRequireReceiver);
            selectedPlayer=0;
            for (int i = 0; i < selectedPlayerSprites.Length; i++)
            {
                if (i == selectedPlayer)
                {
                    Players[i].SetActive(true);
                    selectedPlayerSprites[i].SetActive(true);
                    DisablePlayers[i].SetActive(false);
                }
                else
                {
                    Players[i].SetActive(false);
                    selectedPlayerSprites[i].SetActive(false);
                    DisablePlayers[i].SetActive(true);
                }
            }
        }
        else if (tempGO.name == player2Button.name)
        {
            
            tempForReferenceGO[selectedPlayer].SendMessage("DisableZoom", SendMessageOptions.DontRequireReceiver);
             selectedPlayer=1;
            for (int i = 0; i < selectedPlayerSprites.Length; i++)
            {
                if (i == selectedPlayer)
                {
                    Players[i].SetActive(true);
                    selectedPlayerSprites[i].SetActive(true);
                    DisablePlayers[i].SetActive(false);
                }
                else
                {
                    Players[i].SetActive(false);
                    selectedPlayerSprites[i].SetActive(false);
                    DisablePlayers[i].SetActive(true);
                }
            }
            // Only in the demo scene, picking the second slot tells the demo panel that this step
            // is done.
            if (Application.loadedLevelName == "Game Play Scene Demo")
            {
                SecondPlayerPanelDemo.SendMessage("Player2IsSelected", SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (tempGO.name == player3Button.name)
        {
            tempForReferenceGO[selectedPlayer].SendMessage("DisableZoom", SendMessageOptions.DontRequireReceiver);
            selectedPlayer = 2;
            for (int i = 0; i < selectedPlayerSprites.Length; i++)
            {
                if (i == selectedPlayer)
                {
                    Players[i].SetActive(true);
                    selectedPlayerSprites[i].SetActive(true);
                    DisablePlayers[i].SetActive(false);
                }
                else
                {
                    Players[i].SetActive(false);
                    selectedPlayerSprites[i].SetActive(false);
                    DisablePlayers[i].SetActive(true);
                }
            }
        }
        else if (tempGO.name == player4Button.name)
        {
            tempForReferenceGO[selectedPlayer].SendMessage("DisableZoom", SendMessageOptions.DontRequireReceiver);
            selectedPlayer = 3;
            for (int i = 0; i < selectedPlayerSprites.Length; i++)
            {
                if (i == selectedPlayer)
                {
                    Players[i].SetActive(true);
                    selectedPlayerSprites[i].SetActive(true);
                    DisablePlayers[i].SetActive(false);
                }
                else
                {
                    Players[i].SetActive(false);
                    selectedPlayerSprites[i].SetActive(false);
                    DisablePlayers[i].SetActive(true);
                }
            }
        }
        else if (tempGO.name == pauseButton.name)
        {
            // Shows ads before time stops; the pause panel then stays up until resume.
            FindObjectOfType<AdsController>().GetComponent<AdsController>().ShowUnityAd();
            FindObjectOfType<AdsController>().GetComponent<AdsController>().ShowAdmobBanner();

            // A time scale of 0 also stops this class's Update and the tanks, since both check for
            // exactly 1.
            Time.timeScale = 0.0f;
            pausePanel.SetActive(true);

        }
        else if (tempGO.name == resumeButton.name)
        {
            FindObjectOfType<AdsController>().GetComponent<AdsController>().HideAdmobBanner();
            Time.timeScale = 1.0f;
            pausePanel.SetActive(false);

        }
        else if (tempGO.name == replayButton.name || tempGO.name == retryLevelButton.name)
        {
            // Reloads the current scene by index, which resets all health values and thresholds
            // with fresh component instances.
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (tempGO.name == mainMenuButton.name || tempGO.name == mainMenuFromLosePanel.name || tempGO.name == mainMenuFromLevelUp.name)
        {
            // Loads scene index 0.
            Application.LoadLevel(0);
        }
        else if (tempGO.name == changeWeaponButton.name)
        {

            tempForReferenceGO[selectedPlayer].SendMessage("ChangeWeapon", SendMessageOptions.DontRequireReceiver);
            if (Application.loadedLevelName == "Game Play Scene Demo")
            {
                changeWeaponDemo.SendMessage("ChangeWeaponPanelDone", SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (tempGO.name == zoomButton.name)
        {
            tempForReferenceGO[selectedPlayer].SendMessage("Zoom", SendMessageOptions.DontRequireReceiver);
            if (Application.loadedLevelName == "Game Play Scene Demo")
            {
                zoomWeaponDemo.SendMessage("ZoomPanelDone", SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (tempGO.name == nextLevelButton.name)
        {
            // Reloads the current scene by name, the same scene that replay restarts.
            Application.LoadLevel(Application.loadedLevelName);
        }
        else if (tempGO.name == shootButton.name)
        {
            // Only the selected slot's receiver gets Shoot; the other slots' objects are not
            // messaged.
            tempForReferenceGO[selectedPlayer].SendMessage("Shoot", SendMessageOptions.DontRequireReceiver);
        }



    }
    /// <summary>
    /// Slot health out of 100. These are set only by their initialisers, and a scene reload makes
    /// new instances.
    /// </summary>
    float player1Health = 100, player2Health = 100, player3Health = 100, player4Health = 100;

    /// <summary>
    /// Health drops by damage with no lower bound. On scene index 1 only, a message is shown on the
    /// first hit and then each time health falls below 50, 40, 30, 20 and 10. For example, a 0.5
    /// hit takes 100 to 99.5 and sets the threshold to 50; the threshold later steps down by 10 and
    /// stops at 0, giving at most six messages.
    /// </summary>
    void Player1Damaged(float damage)
    {
        // The blink happens on every hit and in every scene, unlike the under-attack message.
        blinkObject[0].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
        player1Health -= damage;


        if (player1Health < lastMsgPlayer1 && Application.loadedLevel == 1)
        {
            if (lastMsgPlayer1 > 50)
            {
                lastMsgPlayer1 = 50;
 
                displayPlayerNameUnderAttack.SendMessage("ShowPlayerMsg","player1", SendMessageOptions.DontRequireReceiver);
            }
            else if (lastMsgPlayer1 > 0)
            {
                lastMsgPlayer1 -= 10;

                displayPlayerNameUnderAttack.SendMessage("ShowPlayerMsg", "player1", SendMessageOptions.DontRequireReceiver);
            }
        }
       
        

    }
    /// <summary>
    /// Same threshold logic as Player1Damaged, for slot index 1.
    /// </summary>
    void Player2Damaged(float damage)
    {
        blinkObject[1].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
        player2Health -= damage;

        if (player2Health < lastMsgPlayer2 && Application.loadedLevel == 1)
        {
            if (lastMsgPlayer2 > 50)
            {
                lastMsgPlayer2 = 50;

                displayPlayerNameUnderAttack.SendMessage("ShowPlayerMsg", "player2", SendMessageOptions.DontRequireReceiver);
            }
            else if (lastMsgPlayer2 > 0)
            {
                lastMsgPlayer2 -= 10;

                displayPlayerNameUnderAttack.SendMessage("ShowPlayerMsg", "player2", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    /// <summary>
    /// Same threshold logic as Player1Damaged, for slot index 2.
    /// </summary>
    void Player3Damaged(float damage)
    {
        blinkObject[2].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
        player3Health -= damage;

        if (player3Health < lastMsgPlayer3 && Application.loadedLevel == 1)
        {
            if (lastMsgPlayer3 > 50)
            {
                lastMsgPlayer3 = 50;

                displayPlayerNameUnderAttack.SendMessage("ShowPlayerMsg", "player3", SendMessageOptions.DontRequireReceiver);
            }
            else if (lastMsgPlayer3 > 0)
            {
                lastMsgPlayer3 -= 10;

                displayPlayerNameUnderAttack.SendMessage("ShowPlayerMsg", "player3", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    /// <summary>
    /// Same threshold logic as Player1Damaged, for slot index 3.
    /// </summary>
    void Player4Damaged(float damage)
    {
        blinkObject[3].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
        player4Health -= damage;

        if (player4Health < lastMsgPlayer4 && Application.loadedLevel == 1)
        {
            if (lastMsgPlayer4 > 50)
            {
                lastMsgPlayer4 = 50;

                displayPlayerNameUnderAttack.SendMessage("ShowPlayerMsg", "player4", SendMessageOptions.DontRequireReceiver);
            }
            else if (lastMsgPlayer4 > 0)
            {
                lastMsgPlayer4 -= 10;

                displayPlayerNameUnderAttack.SendMessage("ShowPlayerMsg", "player4", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Bars only refresh while unpaused, so they keep their last value behind the pause and game
    /// over panels.
    /// </summary>
    void Update()
    {
        if (Time.timeScale == 1.0f)
        {
            // Maps health to the slider's 0 to 1 range; health 75 gives 0.75.
            player1DamageBar.sliderValue = player1Health / 100;
            player2DamageBar.sliderValue = player2Health / 100;
            player3DamageBar.sliderValue = player3Health / 100;
            player4DamageBar.sliderValue = player4Health / 100;

            // A single slot at or below 0 ends the game for the whole squad.
            if (player1Health <= 0 || player2Health <= 0 || player3Health <= 0 || player4Health <= 0)
            {
                if (!GameOver)
                {
                    if (PlayerPrefs.GetInt("Sound") == 1)
                    {
                        audio.PlayOneShot(gateClosingSound);
                    }

                    gameOverPanel.SetActive(true);
                    
                    FindObjectOfType<AdsController>().GetComponent<AdsController>().showAdmobInter();
                }
                // Setting the time scale to 0 makes the outer check fail from the next frame, so
                // this branch runs once per game over.
                Time.timeScale = 0.0f;
                GameOver = true;

            }
        }
    }
}
