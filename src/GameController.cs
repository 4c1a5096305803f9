/*
 * Keeps one game controller alive across scene loads and rebuilds each match from whichever scene
 * has just loaded. For gameplay scenes it copies references from that scene's GameManager, then
 * sets up the HUD for the player count, reallocates the per-player arrays and spawns human and AI
 * players. During play, other scripts call into it to refresh health and scrap meters, spawn scrap
 * and death effects, pause and resume, and run the super-move sequence of camera zoom, movie
 * playback and area damage. The order importLevelAssets, setupHUD, initialiseGame, populatePlayers
 * matters, because each step reads what the one before it set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Cloud.Analytics;
using System.IO;
using System;

/// <summary>
/// Expects GameSetup and AudioSource components on the same GameObject, since Awake and
/// initialiseGame fetch them with GetComponent.
/// </summary>
public class GameController : MonoBehaviour
{

    /// <summary>
    /// Awake sets this to the first controller and destroys any later duplicate, so startSuper and
    /// other scripts always reach the surviving instance through it.
    /// </summary>
    public static GameController controller;//<Game storage
    public static GameSetup setup;
    /// <summary>
    /// getSceneManagers refetches this on gameplay and score-screen loads, so these fields point at
    /// objects in the current scene.
    /// </summary>
    public static GameManager gameManager;//<Scene Managers
    public static AudioManager audioManager;

    /// <summary>
    /// This is the total player count, AI included, while game.numPlayers counts only humans. It
    /// sizes every per-player array in inspectorSetup and picks the HUD canvas in setupHUD.
    /// </summary>
    public int numPlayers = 4;//<Stored in case game is loaded.
    /// <summary>
    /// A value of -1 means unlimited lives: inspectorSetup hides each livesBG and hudMovement
    /// blanks the lives text.
    /// </summary>
    public int numLives = -1;
    public int timeMinutes = 5;

    public int currentScene;
    /// <summary>
    /// Compared against "King", "VS" and "Practice"; Practice switches the supers to the training
    /// canvas and keeps filler players from being AI.
    /// </summary>
    public string Mode;
    //Level Variables

    private GameObject[] death;
    private GameObject super;
    /// <summary>
    /// Indexed by the character's pic parsed as an int in stopSuper, so it needs an entry for every
    /// pic value in use.
    /// </summary>
    public GameObject[] afterSuper;
    /// <summary>
    /// When false, no analytics event is sent from importLevelAssets or populatePlayers.
    /// </summary>
    public bool tracking = true;

    //<level variables
    public int PlayersAlive;
    int count;
    public Color lightColour;
    private Light[] lights;
    public GameObject scrapPart;
    private GameObject[] spawnPoints;//<level variables
    public GameObject[] Players;

    public Image[] healthMeter;//<player assets
    public Image[] healthMeter2;
    public Image[] scrapUI;//<player assets
    public Image[] profilePics;
    public Image[] profilePicL2;
    public Image[] hudHolder;
    Color32 barColor;
    public GameObject[] leftSmoke;//<player assets
    public Image[] rightSmoke;
    public Image[] meterFull;
    public Image[] trigger;
    public Text[] lives;

    //HUD
    public GameObject[] eventSys;
    public Canvas commandListSpash;
    private string previousLevel;

    //Game mode variables


    public float[] score;//<Game mode variables
    public float[] KO;//<Game mode variables
    public float[] deaths;//<Game mode variables
    public float[] damageDealt;//<Game mode variables
    public float[] kingPoints;

    private Image resultBG;
    private GameObject hudPos2;
    private GameObject hudPos3;
    private GameObject hudPos4;
    private GameObject teamPos;

    private Canvas canvas2P;
    private Canvas canvas3P;
    private Canvas canvas4P;
    private Canvas canvasTeam;
    private Canvas selectedCanvas;
    private Canvas etcCanvas;
    private Canvas pauseScreen;
    private Canvas trainingCanvas;

    public GameObject[] HUD_grind;
    public AudioClip alarm;

    private AudioSource source;
    private Button contButton;
    private Button restButton;
    private Button commandList;
    private Button quitButton;
    private Button menuButton;
    private Button rematchButton;
    private Button levelButton;
    private Button characterButton;
    private GameObject gameSetup;
    private GameSetup game;

    /// <summary>
    /// With four players this selects the team canvas; it also overrides the analytics mode label
    /// in importLevelAssets.
    /// </summary>
    public bool teams;
    public bool bots;

    public bool king;
    public bool superPlaying;

    public int scrapCount;
    public int scrapCount2;

    public float damage;
    private int playerNum;

    /// <summary>
    /// Static so that any script can check the pause state without a reference to the controller.
    /// </summary>
    public static bool gamePaused;

    /// <summary>
    /// One-based player number, as a string, of the player who opened the pause menu; only that
    /// player can close it again.
    /// </summary>
    private string pausedPlayer;

    Vector2 hotSpot = Vector2.zero;
    public Texture2D cursorTexture;
    /// <summary>
    /// Cleared for 0.5 seconds by HealthWait after every updateHealth call, so the trailing health
    /// bar holds still briefly before it drains.
    /// </summary>
    private bool reduceHealth2;

    void Awake()
    {
        if (controller == null)
        {
            // Keeps the controller and its GameSetup alive through scene changes, so
            // OnLevelWasLoaded fires on this object after each load.
            DontDestroyOnLoad(gameObject);
            controller = this;
        }
        else if (controller != this)
        {
            Destroy(gameObject);
        }
        audioManager = AudioManager.instance;

        game = GetComponent<GameSetup>();
    }

    /// <summary>
    /// Writes two Int32 values, the scene and then the player count; File.Create replaces any
    /// earlier file, and Load must read the values in this same order.
    /// </summary>
    public void Save()
    {
        FileStream file = File.Create(Application.persistentDataPath +
                                      "/gameInfo.dat");
        BinaryWriter writer = new BinaryWriter(file);
        GameData data = new GameData();
        data.currentScene = currentScene;
        data.numPlayers = numPlayers;
        print("Game Saved!");
        writer.Write(data.currentScene);
        writer.Write(data.numPlayers);
        writer.Close();
    }

    /// <summary>
    /// Does nothing when no save file exists. ReadInt32 throws EndOfStreamException if the file
    /// holds fewer than the two ints Save writes.
    /// </summary>
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath
                       + "/gameInfo.dat"))
        {
            FileStream file =
                       File.Open(Application.persistentDataPath
                       + "/gameInfo.dat", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            GameData data = new GameData();
            data.currentScene = reader.ReadInt32();
            data.numPlayers = reader.ReadInt32();
            reader.Close();
            print("Game Loaded!");
            numPlayers = data.numPlayers;
            currentScene = data.currentScene;
        }
    }

    /// <summary>
    /// level picks the portrait image to update: 1 for profilePics, 2 for profilePicL2; any other
    /// value changes nothing. A hit shows the hit sprite, and changePics restores the normal sprite
    /// after 0.5 seconds.
    /// </summary>
    void profilePicUpdate(int player, int level, bool hit)
    {
        if (level == 1)
        {
            if (hit == true)
            {
                profilePics[player].sprite = Resources.Load<Sprite>("Hit/Char" + game.Chars[player].pic);
                StartCoroutine(changePics(player, level));
            }
            else
            {
                profilePics[player].sprite = Resources.Load<Sprite>("Sprites/Char" + game.Chars[player].pic);
            }
        }

        if (level == 2)
        {
            if (hit == true)
            {
                profilePicL2[player].sprite = Resources.Load<Sprite>("Hit/L2Char" + game.Chars[player].pic);
                StartCoroutine(changePics(player, level));
            }
            else
            {
                profilePicL2[player].sprite = Resources.Load<Sprite>("Sprites/L2Char" + game.Chars[player].pic);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        Cursor.SetCursor(cursorTexture, hotSpot, CursorMode.Auto);
    }

    /// <summary>
    /// Unity calls this on the persistent controller after every scene load; setup is chosen from
    /// the loaded scene's name.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        loadLevel(Application.loadedLevelName);
    }

    void getSceneManagers()
    {
        gameManager = GameManager.manager;
        audioManager = AudioManager.instance;
    }

    /// <summary>
    /// The three gameplay scenes share the same setup steps. Only Factory_final and converyerBelt
    /// record previousLevel, so rematch after a Practice game reloads the last of those two that
    /// was played. Unknown scene names fall through to default and change nothing.
    /// </summary>
    void loadLevel(string levelName)
    {

        switch (levelName)
        {
            case "Factory_final":
                Debug.Log("Factory");
                getSceneManagers();
                importLevelAssets();
                Debug.Log("Factory Level Loaded");
                levelSetupFactory();
                previousLevel = levelName;
                Cursor.visible = false;
                break;
            case "converyerBelt":
                getSceneManagers();
                importLevelAssets();
                levelSetupFactory();
                previousLevel = levelName;
                Cursor.visible = false;
                break;
            case "Practice":
                getSceneManagers();
                importLevelAssets();
                levelSetupFactory();
                Cursor.visible = false;
                break;
            case "CharSelect_menu":
                importLevelAssets();
                Cursor.visible = false;
                break;
            case "ScoreScreen":
                Debug.Log("GSEegeSeg");
                getSceneManagers();
                // The score screen's buttons are fresh objects in each load of that scene, so
                // listeners added here do not pile up across visits.
                menuButton = gameManager.menuButton;
                menuButton.onClick.AddListener(quit);
                rematchButton = gameManager.rematchButton;
                rematchButton.onClick.AddListener(rematch);
                levelButton = gameManager.levelButton;
                levelButton.onClick.AddListener(loadLevelSelect);
                characterButton = gameManager.characterButton;
                characterButton.onClick.AddListener(loadCharacterSelect);
                Cursor.visible = false;
                break;
            case "menu":
                Cursor.visible = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Needs getSceneManagers to run first, because it reads gameManager. Outside the three
    /// gameplay scenes it returns without doing anything.
    /// </summary>
    void importLevelAssets()
    {
        if (Application.loadedLevelName == "Factory_final" || Application.loadedLevelName == "converyerBelt" || Application.loadedLevelName == "Practice")
        {
            string gameMode;
            // Analytics label: bots gives "Single", otherwise "Multi", and teams overrides either;
            // with both bots and teams true, for example, the label is "Teams".
            if (bots == true)
            {
                gameMode = "Single";
            }
            else
            {
                gameMode = "Multi";
            }

            if (teams == true)
            {
                gameMode = "Teams";
            }

            if (tracking == true)
            {
                UnityAnalytics.CustomEvent("levelSelect", new Dictionary<string, object>
            {
                {"Level Chosen", Application.loadedLevelName}
            });
            }

            if (tracking == true)
            UnityAnalytics.CustomEvent("gameModeChosen",
            new Dictionary<string, object>
            {
                {"Mode", Mode}
            });

            // King and VS each send one pre-game event with lives, minutes, the human count from
            // GameSetup and the total player count.
            if (Mode == "King" && tracking == true)
            {
                UnityAnalytics.CustomEvent("preGameKOH", new Dictionary<string, object>
            {
                {"Mode", gameMode },
                {"Lives", numLives},
                {"Time", timeMinutes},
                {"Human Players", game.numPlayers},
                {"Number Players", numPlayers}
            });
            }

            if (Mode == "VS" && tracking == true)
            {
                UnityAnalytics.CustomEvent("preGameVS", new Dictionary<string, object>
            {
                {"Mode", gameMode},
                {"Lives", numLives},
                {"Time", timeMinutes},
                {"Human Players", game.numPlayers},
                {"Total Players", numPlayers}
            });
            }

            spawnPoints = gameManager.spawnPoints;
            canvas2P = gameManager.canvas2P;
            canvas3P = gameManager.canvas3P;
            canvas4P = gameManager.canvas4P;
            canvasTeam = gameManager.canvasTeam;
            hudPos2 = gameManager.hudPos2;
            hudPos3 = gameManager.hudPos3;
            hudPos4 = gameManager.hudPos4;
            teamPos = gameManager.teamPos;
            eventSys = gameManager.eventSys;
            resultBG = gameManager.resultBG;
            commandListSpash = gameManager.commandListSpash;
            pauseScreen = gameManager.pauseScreen;
            etcCanvas = gameManager.etcCanvas;
            contButton = gameManager.contButton;
            restButton = gameManager.restButton;
            // Only Practice fetches the training canvas; startSuper and stopSuper touch it only
            // when Mode is also Practice.
            if (Mode == "Practice")
            {
                trainingCanvas = gameManager.trainingCanvas;
            }
            commandList = gameManager.commandList;
            quitButton = gameManager.quitButton;
            super = gameManager.super;
            death = gameManager.death;
            afterSuper = gameManager.afterSuper;
            lights = gameManager.lights;
            Debug.Log("Level assets loaded.");
        }
    }

    /// <summary>
    /// setupHUD must come first, because GameObject.Find in inspectorSetup only finds active
    /// objects, and the PlayerNHUD objects live under the canvas it activates. populatePlayers
    /// writes into profilePics, which initialiseGame allocates.
    /// </summary>
    void levelSetupFactory()
    {
        Debug.Log("Setting Up The Factory");
        setupHUD();
        initialiseGame();
        populatePlayers();
        Debug.Log("Factory Level Setup");
    }

    /// <summary>
    /// selectedCanvas is the HUD that playSuper hides and stopSuper restores. For a player count
    /// other than 2, 3 or 4, nothing is activated and selectedCanvas keeps its old value.
    /// </summary>
    void setupHUD()
    {
        if (numPlayers == 2)
        {
            canvas2P.gameObject.SetActive(true);
            hudPos2.SetActive(true);
            selectedCanvas = canvas2P;
        }
        else if (numPlayers == 3)
        {
            canvas3P.gameObject.SetActive(true);
            hudPos3.SetActive(true);
            selectedCanvas = canvas3P;
        }
        else if (numPlayers == 4 && teams == false)
        {
            canvas4P.gameObject.SetActive(true);
            hudPos4.SetActive(true);
            selectedCanvas = canvas4P;
        }
        else if (numPlayers == 4 && teams == true)
        {
            canvasTeam.gameObject.SetActive(true);
            teamPos.SetActive(true);
            selectedCanvas = canvasTeam;
        }
        Debug.Log("HUD Setup");
    }

    /// <summary>
    /// Clears the static pause flag and audio pause left over from the previous scene, then hooks
    /// this scene's pause-menu buttons to the controller.
    /// </summary>
    void initialiseGame()
    {
        gamePaused = false;
        super.SetActive(false);
        source = GetComponent<AudioSource>();
        AudioListener.pause = false;

        PlayersAlive = numPlayers;
        //Get the game objects in the scene

        inspectorSetup();
        contButton.onClick.AddListener(Resume);
        restButton.onClick.AddListener(restart);
        commandList.onClick.AddListener(viewCommand);
        quitButton.onClick.AddListener(quit);

        Debug.Log("Game Initialised");
    }

    /// <summary>
    /// Humans take indices 0 to game.numPlayers-1 with their chosen characters, and the rest get
    /// random characters. With numPlayers 4 and one human, player 0 is human and players 1 to 3 are
    /// filler. Each player spawns at the point matching its index, so spawnPoints needs numPlayers
    /// entries.
    /// </summary>
    void populatePlayers()
    {
        for (int i = 0; i < game.numPlayers; i++)
        {
            Players[i] = game.Chars[i].prefab;
            profilePics[i].sprite = Resources.Load<Sprite>("Sprites/Char" + game.Chars[i].pic);
            // Maps the pic string to an analytics label only; a pic outside "0" to "3" leaves it
            // null.
            string charName = null;
            if (game.Chars[i].pic == "0")
            {
                charName = "Chun Li";
            }

            if (game.Chars[i].pic == "1")
            {
                charName = "Knight";
            }

            if (game.Chars[i].pic == "2")
            {
                charName = "Prot";
            }
            if (game.Chars[i].pic == "3")
            {
                charName = "Charzilla";
            }

            if (tracking == true)
            {
                UnityAnalytics.CustomEvent("charSelect", new Dictionary<string, object>
            {
                {"Character Selected", charName}
            });
            }
            StartCoroutine(SpawnPlayer(i, false, i));
            Debug.Log("Player " + (i + 1) + " spawned");
        }

        for (int i = game.numPlayers; i < numPlayers; i++)
        {
            // The integer overload excludes the upper bound, so this picks one of game.list
            // entries 0 to 3.
            int randomChar = UnityEngine.Random.Range(0, 4);
            game.Chars[i] = game.list[randomChar];
            Players[i] = game.Chars[i].prefab;
            profilePics[i].sprite = Resources.Load<Sprite>("Sprites/Char" + game.Chars[i].pic);
            // In Practice, filler players spawn with AI false; in every other mode they are
            // AI-controlled.
            StartCoroutine(SpawnPlayer(i, Mode != "Practice", i));
            Debug.Log("AI Player " + (i + 1) + " spawned");
        }
    }

    /// <summary>
    /// Toggles the pause, with player given as a one-based number string; int.Parse(player)-1 picks
    /// that player's event system. While paused, a press from another player only unlocks the
    /// cursor. Setting timeScale to 0 also stalls coroutines waiting on WaitForSeconds.
    /// </summary>
    public void pauseGame(string player)
    {
        if (gamePaused == true)
        {
            Screen.lockCursor = false;
            if (pausedPlayer == player)
            {
                gamePaused = false;
                Debug.Log("Game resumed.");
                pauseScreen.gameObject.SetActive(false);
                Time.timeScale = 1;
                eventSys[(int.Parse(player) - 1)].SetActive(false);
                Cursor.visible = false;
                AudioListener.pause = false;
            }
        }
        else if (gamePaused == false)
        {

            pausedPlayer = player;
            eventSys[(int.Parse(player) - 1)].SetActive(true);
            gamePaused = true;
            Debug.Log("Game paused.");
            pauseScreen.gameObject.SetActive(true);

            Time.timeScale = 0;

            // Gives menu focus to the Continue button, so the pausing player's event system can
            // navigate from it.
            contButton.Select();
            Cursor.visible = true;
            AudioListener.pause = true;
        }
    }

    /// <summary>
    /// Replaces every per-player array with a new one of length numPlayers, then fills them from
    /// the children of Player1HUD, Player2HUD and so on, matched by exact name. A missing child
    /// leaves its slot null. The LeftSmokeP and grind_ tags must exist for each player, because the
    /// found objects are deactivated at once.
    /// </summary>
    void inspectorSetup()
    {
        //Variable lists spawning
        score = new float[numPlayers];
        KO = new float[numPlayers];
        deaths = new float[numPlayers];
        damageDealt = new float[numPlayers];
        kingPoints = new float[numPlayers];

        HUD_grind = new GameObject[numPlayers];
        healthMeter = new Image[numPlayers];
        healthMeter2 = new Image[numPlayers];
        scrapUI = new Image[numPlayers];
        profilePics = new Image[numPlayers];
        profilePicL2 = new Image[numPlayers];
        hudHolder = new Image[numPlayers];
        leftSmoke = new GameObject[numPlayers];
        rightSmoke = new Image[numPlayers];
        meterFull = new Image[numPlayers];
        trigger = new Image[numPlayers];
        lives = new Text[numPlayers];

        for (int j = 0; j < numPlayers; j++)
        {
            foreach (Transform child in GameObject.Find("Player" + (j + 1) + "HUD").transform)
            {
                if (child.name == "Health")
                {
                    healthMeter[j] = child.gameObject.GetComponent<Image>();
                }

                if (child.name == "Health2")
                {
                    healthMeter2[j] = child.gameObject.GetComponent<Image>();
                }

                if (child.name == "ScrapMeter")
                {
                    scrapUI[j] = child.gameObject.GetComponent<Image>();
                }

                if (child.name == "Profile")
                {
                    profilePics[j] = child.gameObject.GetComponent<Image>();
                }

                if (child.name == "ProfileL2")
                {
                    profilePicL2[j] = child.gameObject.GetComponent<Image>();
                }

                if (child.name == "Holder")
                {
                    hudHolder[j] = child.gameObject.GetComponent<Image>();
                }

                if (child.name == "sparkle")
                {
                    meterFull[j] = child.gameObject.GetComponent<Image>();
                }

                if (child.name == "Trigger")
                {
                    trigger[j] = child.gameObject.GetComponent<Image>();
                }

                if (child.name == "livesBG" && numLives == -1)
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Lives")
                {
                    lives[j] = child.gameObject.GetComponent<Text>();
                }
            }

            leftSmoke[j] = GameObject.FindWithTag("LeftSmokeP" + (j + 1));
            HUD_grind[j] = GameObject.FindWithTag("grind_" + (j + 1));
            leftSmoke[j].SetActive(false);
            HUD_grind[j].SetActive(false);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// The float count runs the loop for each whole i below amount: 2.5 gives i = 0, 1, 2, so three
    /// pieces; zero or a negative amount spawns none.
    /// </summary>
    public void spawnScrap(GameObject player, float amount, bool steamSpawn = false)
    {
        for (int i = 0; i < amount; i++)
        {
            // Spawns one unit right of and above the player, with z fixed at -1.
            Vector3 spawnScrapPos = new Vector3(player.transform.position.x + 1.0f, player.transform.position.y + 1.0f, -1f);
            GameObject scrap = Instantiate(scrapPart, spawnScrapPos, player.transform.rotation) as GameObject;
            scrap.GetComponent<scrapScript>().steam = steamSpawn;
        }
    }

    /// <summary>
    /// Returns the one-based number of the highest scorer, and a tie goes to the lowest index
    /// because the test is strictly greater. Scores {10, 30, 30} give index 1 and return 2. An
    /// empty array or all scores at -1 or below returns 0.
    /// </summary>
    int maxScore()
    {
        float max = -1;
        int topPlayer = -1;

        for (int i = 0; i < score.Length; i++)
        {
            if (score[i] > max)
            {
                max = score[i];
                topPlayer = i;
            }
        }
        topPlayer += 1;
        return topPlayer;
    }

    //Update HUD
    public void hudMovement(int player, float health)
    {
        // Health 100 maps to 1.0. At 0.5 and above, green stays full and red rises from 0 at 1.0
        // to 1 at 0.5. Below that, red stays full and green works out to 2p - 0.5, so 0.4 gives
        // 0.3 and 0.25 gives 0.
        float percentage = health / 100;
        float Green, Red;

        if (percentage >= 0.5)
        {
            Green = 1f;
            Red = (1 - percentage) * 2;
        }
        else
        {
            Green = 1 - ((1 - percentage * 2) + .5f);
            Red = 1f;
        }

        // At a quarter of full health or less, the HUD shows smoke, a fast grind effect and a red
        // holder.
        if (percentage <= 0.25)
        {
            leftSmoke[player].SetActive(true);
            HUD_grind[player].SetActive(true);
            HUD_grind[player].GetComponent<ParticleSystem>().playbackSpeed = 5;
            hudHolder[player].color = Color.red;
        }
        else
        {
            leftSmoke[player].SetActive(false);
            HUD_grind[player].SetActive(false);
            hudHolder[player].color = Color.white;
        }

        float spinSpeed;
        // Rotation speed in degrees per second grows as health falls: 1.0 gives 50 and 0.25 gives
        // 125. Above 1.0 the other branch applies, so 1.2 gives 80. The turn is spinSpeed times
        // deltaTime per call, so the speed depends on how often this runs.
        if (percentage > 1)
        {
            spinSpeed = 50 + (1.5f - percentage) * 100;
        }
        else
        {
            spinSpeed = 50 + (1 - percentage) * 100;
        }

        barColor = new Color(Red, Green, 0, 1);
        hudHolder[player].transform.Rotate(0, 0, spinSpeed * Time.deltaTime);
        healthMeter[player].color = barColor;

        // The trailing bar drops 0.0005 per call while it is above the main bar and HealthWait has
        // finished; once the main bar is at or above it, it snaps to match.
        if (healthMeter[player].fillAmount < healthMeter2[player].fillAmount)
        {
            if (reduceHealth2 == true)
            {
                healthMeter2[player].fillAmount -= 0.0005f;
            }
        }
        else
        {
            healthMeter2[player].fillAmount = healthMeter[player].fillAmount;
        }

        // Remaining lives are numLives minus deaths; numLives 3 with 4 deaths gives -1, which is
        // shown blank, the same as unlimited lives.
        lives[player].text = (numLives - deaths[player]).ToString();
        if (numLives - deaths[player] == -1 || numLives == -1)
        {
            lives[player].text = string.Empty;
        }
    }

    IEnumerator HealthWait()
    {
        reduceHealth2 = false;
        yield return new WaitForSeconds(0.5f);
        reduceHealth2 = true;
    }

    /// <summary>
    /// Reads the character's pic again after the 0.5-second wait, so the sprite it restores is the
    /// normal one for that player's current character.
    /// </summary>
    IEnumerator changePics(int player, int level)
    {
        yield return new WaitForSeconds(0.5f);
        if (level == 1)
        {
            profilePics[player].sprite = Resources.Load<Sprite>("Sprites/Char" + game.Chars[player].pic);
        }

        if (level == 2)
        {
            profilePicL2[player].sprite = Resources.Load<Sprite>("Sprites/L2Char" + game.Chars[player].pic);
        }
    }

    public void updateHealth(float playerHealth, int player, int level, bool hit)
    {
        // Starting the coroutine by name lets the string form of StopCoroutine cancel it, so each
        // call restarts the 0.5-second hold instead of stacking holds.
        StopCoroutine("HealthWait");
        StartCoroutine("HealthWait");
        profilePicUpdate(player, level, hit);

        if (level == 2)
        {
            // Level 2 fill runs from 0.5 to 1: 150 health gives 1.0 and 0 health gives 0.5. Level
            // 1 divides by 200 instead, so 100 health gives 1.0.
            float healthAmount = (playerHealth / 300) + 0.5f;
            healthMeter[player].fillAmount = healthAmount;
            profilePics[player].enabled = false;
            profilePicL2[player].enabled = true;
        }
        if (level == 1)
        {
            profilePics[player].enabled = true;
            profilePicL2[player].enabled = false;
            float healthAmount = (playerHealth / 200) + 0.5f;
            healthMeter[player].fillAmount = healthAmount;
        }
    }

    public void updateScrapUI(float scrapCount, int player, int level)
    {
        // At level 2 a full bar means 50 scrap, and the trigger and sparkle show from 25 scrap
        // upward; a level other than 1 or 2 changes nothing.
        if (level == 2)
        {
            float scrapAmount;
            scrapAmount = (scrapCount / 50);
            scrapUI[player].fillAmount = scrapAmount;

            if (scrapAmount >= .5)
            {
                meterFull[player].enabled = true;
                trigger[player].enabled = true;
            }
            else
            {
                meterFull[player].enabled = false;
                trigger[player].enabled = false;
            }
        }
        if (level == 1)
        {
            float scrapAmount;
            // At level 1 a full bar means 60 scrap, and the level-up becomes ready from 30 scrap
            // (0.5 fill) upward.
            scrapAmount = (scrapCount / 60);
            scrapUI[player].fillAmount = scrapAmount;
            if (scrapAmount >= .5)
            {
                meterFull[player].enabled = true;
                trigger[player].enabled = true;
            }
            else
            {
                meterFull[player].enabled = false;
                trigger[player].enabled = false;
            }
        }
    }

    /// <summary>
    /// Waits 0.5 seconds, then, when spawn is -1, searches for a free point. Otherwise it uses the
    /// given point, which populatePlayers sets to the player's index. Physics, colliders and
    /// control turn on 2.5 seconds after spawning, 3 seconds after the call in total.
    /// </summary>
    public IEnumerator SpawnPlayer(int player, bool AI, int spawn = -1)
    {
        yield return new WaitForSeconds(0.5f);
        bool spawning = true;
        if (spawn == -1)
        {
            while (spawning == true)
            {
                // The search ends at the first existing player whose x and y both lie more than
                // one unit from the point. Players within one unit on either axis are skipped, and
                // if all are skipped, another point is tried on the next frame.
                spawn = UnityEngine.Random.Range(0, spawnPoints.Length);
                //check if point is within 2m of another player

                if (GameObject.FindGameObjectsWithTag("Player").Length != 0)
                {
                    foreach (GameObject players in GameObject.FindGameObjectsWithTag("Player"))
                    {
                        if (players.transform.position.x > spawnPoints[spawn].transform.position.x - 1 && players.transform.position.x < spawnPoints[spawn].transform.position.x + 1)
                        {
                            continue;
                        }
                        if (players.transform.position.y > spawnPoints[spawn].transform.position.y - 1 && players.transform.position.y < spawnPoints[spawn].transform.position.y + 1)
                        {
                            continue;
                        }
                        spawning = false;
                        break;
                    }
                }
                else
                {
                    // With no tagged players in the scene, the player's own index is used as the
                    // spawn point.
                    spawn = player;
                    spawning = false;
                }
                // Yielding each pass spreads the search over frames instead of blocking a single
                // frame.
                yield return null;
            }
        }

        GameObject newPlayer = Instantiate(Players[player], spawnPoints[spawn].transform.position, Quaternion.identity) as GameObject;

        //Spawn face direction

        if (spawn == 0 || spawn == 2)
        {
            Vector3 theScale = newPlayer.transform.localScale;
            theScale.x = -1;
            newPlayer.transform.localScale = theScale;
            newPlayer.GetComponent<PlayController>().facingRight = true;
        }
        else
        {
            newPlayer.GetComponent<PlayController>().facingRight = false;
        }

        // playerNum is one-based text, while playerInt is the zero-based index into this
        // controller's arrays.
        newPlayer.GetComponent<PlayController>().playerNum = (player + 1).ToString();
        newPlayer.GetComponent<PlayController>().playerInt = player;
        newPlayer.GetComponent<PlayController>().AI = AI;

        yield return new WaitForSeconds(2.5f);
        newPlayer.GetComponent<Rigidbody2D>().isKinematic = false;

        // Includes inactive children, so colliders under disabled child objects are switched on
        // too.
        foreach (Collider2D c in newPlayer.GetComponentsInChildren<Collider2D>(true)) { c.enabled = true; }
        newPlayer.GetComponent<PlayController>().enabled = true;
    }

    /// <summary>
    /// Chooses the effect from the name Unity gives an instantiated prefab. The death array order
    /// here differs from the pic order in populatePlayers, and any other name spawns nothing.
    /// </summary>
    public void SpawnDeath(GameObject player)
    {
        if (player.name == "Prot(Clone)")
        {
            Instantiate(death[0], player.transform.position, Quaternion.identity);
        }

        if (player.name == "Knight(Clone)")
        {
            Instantiate(death[1], player.transform.position, Quaternion.identity);
        }

        if (player.name == "Chun Li(Clone)")
        {
            Instantiate(death[2], player.transform.position, Quaternion.identity);
        }

        if (player.name == "Charzilla(Clone)")
        {
            Instantiate(death[3], player.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Zooms the camera onto the caster, restores the camera, plays the super through playSuper and
    /// waits for its length. It then starts stopSuper and deals 90 damage to every other tagged
    /// player on a different team. superPlaying stays true from the start of the zoom until the
    /// damage pass.
    /// </summary>
    public IEnumerator startSuper(GameObject character, int playerInt, int team)
    {
        superPlaying = true;
        if (Mode == "Practice")
        {
            trainingCanvas.enabled = false;
        }
        GameObject MainCamera = GameObject.FindWithTag("MainCamera");
        Camera camera = MainCamera.GetComponent<Camera>();


        float originalSize = camera.orthographicSize;
        Vector3 originalPos = MainCamera.transform.position;

        // The loop runs while the camera is still zoomed out or more than 0.75 units from the
        // caster on x or y. It moves at 50 units per second, keeps the original z and shrinks the
        // size by 0.15 per frame; a size of 6 takes 14 frames to drop below 4.
        while (camera.orthographicSize >= 4 || (MainCamera.transform.position.x > character.transform.position.x + 0.75f || (MainCamera.transform.position.x < character.transform.position.x - 0.75f)
            || (MainCamera.transform.position.y > character.transform.position.y + 0.75f || (MainCamera.transform.position.y < character.transform.position.y - 0.75f))))
        {

            MainCamera.transform.position = Vector3.MoveTowards(MainCamera.transform.position, character.transform.position, Time.deltaTime * 50f);
            MainCamera.transform.position = new Vector3(MainCamera.transform.position.x, MainCamera.transform.position.y, originalPos.z);
            if (camera.orthographicSize >= 4)
            {
                camera.orthographicSize -= 0.15f;
            }
            yield return null;
            // This stops the zoom if the caster is destroyed during it, before the loop condition
            // reads the caster's transform again.
            if (character == null) { break; }
        }

        camera.orthographicSize = originalSize;
        MainCamera.transform.position = originalPos;

        // playSuper starts the movie and returns its length in seconds, and that wait runs in
        // scaled time.
        yield return new WaitForSeconds(controller.playSuper(playerInt));
        StartCoroutine(stopSuper(playerInt));
        superPlaying = false;
        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
        {
            if(player != character && player != null)
            {
                if (player.GetComponent<PlayController>().team != team)
                {
                    // A KO is credited only when doDamage returns true, but the 90 points are
                    // added for every damaged opponent.
                    if (player.GetComponent<PlayController>().doDamage(90))
                    {
                        KO[playerInt]++;
                    }
                    score[playerInt] += 90;
                }
            }
            

        }
    }

    /// <summary>
    /// The texture loaded from Supers must be a movie asset, because the cast to MovieTexture fails
    /// otherwise. The last light in the lights array is the one switched off during the super.
    /// </summary>
    public float playSuper(int player)
    {
        Renderer renderer = super.GetComponent<Renderer>();
        renderer.material.mainTexture = Resources.Load<Texture>("Supers/" + game.Chars[player].pic);
        selectedCanvas.enabled = false;
        if (Mode != "Practice")
        {
            etcCanvas.enabled = false;
        }
        lights[lights.Length - 1].enabled = false;
        super.SetActive(true);
        ((MovieTexture)renderer.material.mainTexture).Play();
        audioManager.stopMusic();
        audioManager.PlaySuperSound(((MovieTexture)renderer.material.mainTexture).audioClip);
        // Returns the character's superLength so startSuper knows how long to wait.
        return game.Chars[player].superLength;
    }

    /// <summary>
    /// Undoes playSuper's changes and shows the character's after-effect for one second. The
    /// particle speed on afterSuper entry 3 is set whichever character used the super.
    /// </summary>
    public IEnumerator stopSuper(int player)
    {
        super.SetActive(false);
        selectedCanvas.enabled = true;
        if (Mode != "Practice")
        {
            etcCanvas.enabled = true;
        }
        else
        {
            trainingCanvas.enabled = true;
        }
        lights[lights.Length - 1].enabled = true;
        Debug.Log(game.Chars[player].pic);
        afterSuper[int.Parse(game.Chars[player].pic)].SetActive(true);
        afterSuper[3].GetComponent<ParticleSystem>().playbackSpeed = 10;
        ((MovieTexture)super.GetComponent<Renderer>().material.mainTexture).Stop();
        audioManager.playMusic();
        yield return new WaitForSeconds(1f);
        afterSuper[int.Parse(game.Chars[player].pic)].SetActive(false);
    }

    //Button links
    public void Resume()
    {
        AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
        // Passes the stored pausing player, so pauseGame takes its resume branch.
        pauseGame(pausedPlayer);
    }

    public void restart()
    {
        AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
        Application.LoadLevel(Application.loadedLevel);

        // initialiseGame does not reset timeScale, so this call is what clears the pause,
        // timeScale and audio pause for the reloaded scene.
        pauseGame(pausedPlayer);
    }

    public void rematch()
    {
        // Reloads the last non-practice level that loadLevel recorded.
        Application.LoadLevel(previousLevel);
    }

    public void loadCharacterSelect()
    {
        Application.LoadLevel("CharSelect_menu");
    }

    public void loadLevelSelect()
    {
        Application.LoadLevel("LevelSelect");
    }

    //Button links

    public void viewCommand()
    {
        AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
        commandListSpash.gameObject.SetActive(true);
        pauseScreen.gameObject.SetActive(false);

    }

    public void quit()
    {
        AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
        // Clears the character selection by replacing Chars with a new four-slot array.
        game.Chars = new GameSetup.Character[4];
        Application.LoadLevel("menu");

        // From the results the game is not paused, and pauseGame would pause it.
        if (gamePaused) pauseGame(pausedPlayer);
        audioManager.stopMusic();
    }

}
