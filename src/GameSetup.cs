/*
 * Drives character select. It counts how many pads have joined (numSelectable) and how many have
 * locked in a character (numPlayers), and it copies the chosen Character entries into Chars.
 * toPlay and next recount these values from each slot's characterSelect. Update shows readySplash
 * once every joined player has picked, and it reads Pause and B on each pad. charReady then loads
 * LevelSelect or Practice. When scene 2 loads, it fetches the controller and manager again, zeroes
 * both counts and rebinds Players to the slot set for the current mode.
 */
using UnityEngine;

/// <summary>
/// Persists across scene loads through DontDestroyOnLoad on the first instance. A later instance
/// destroys itself, so only the first one is kept.
/// </summary>
public class GameSetup : MonoBehaviour {

    //Everything will be destroyed when changing scenes except GameSetup

    public static GameSetup setup;
    GameManager gameManager;
    GameController controller;
    public int numPlayers;
    public int numSelectable;
    public GameObject[] Players;

    [System.Serializable]
    public struct Character {
        public GameObject prefab;
        public string pic;
        public float superLength;
    }
    
    public Character[] list;
    public Character[] Chars;

    public GameObject readySplash;
    bool ready;

    // Use this for initialization
    void Awake() {
        //Do Not Destroy On Load
        if (setup == null) {
            DontDestroyOnLoad(gameObject);
            setup = this; } else if (setup != this) {
            Destroy(gameObject);
        }
        controller = GameController.controller;
        gameManager = GameManager.manager;
    }

    void Start() {
        // Picks are stored by slot index 0 to 3, and Players is only replaced when it is null.
        Chars = new Character[4];
        if (Players == null) {
            Players = new GameObject[4];
        }
    }

    // Update is called once per frame
    void Update() {

        if (readySplash != null) {
            if (numSelectable == numPlayers && numSelectable >= 1) {
                // A lone human outside Practice with bots off cannot start, and the splash is left
                // in whatever state it already had.
                if (numPlayers == 1 && controller.bots == false && controller.Mode != "Practice") {
                    ready = false;
                } else {
                    readySplash.SetActive(true);
                    ready = true;
                }
            } else {
                readySplash.SetActive(false);
                ready = false;
            }
            for (int i = 0; i < Players.Length; i++) {
                if (Input.GetButtonDown("Pause_P" + (i + 1)) && ready) {
                    charReady();
                }

                if (Input.GetButtonDown("B_P" + (i + 1))) {
                    // Pressing B on pad i+1 releases that player, leaving the i players before it
                    // ready. For example, player 3 (i = 2) gives 2.
                    numPlayers = i;
                    readySplash.SetActive(false);
                }
            }

        }
        if (numPlayers <= 0) {
            numPlayers = 0;
        }

    }

    void OnLevelWasLoaded(int level) {
        if (level == 2) {
            Debug.Log("Char Select Loading");
            controller = GameController.controller;
            gameManager = GameManager.manager;
            resetNumPlayers();
            Debug.Log("Char Select Loaded");
            resetSetup();
        } else if (level == 5) {
            controller = GameController.controller;
            gameManager = GameManager.manager;
        }
    }

    void resetNumPlayers() {
        numSelectable = 0;
        numPlayers = 0;
    }

    public void resetSetup() {
        Players = gameManager.Players;
        if (controller.teams) {
            Players = gameManager.TeamPlayers;
        } else if (controller.Mode == "Practice") {
            Players = gameManager.PracticePlayers;
        }
    }

    public void toPlay() {
        // numSelectable ends as one past the highest playing slot, not the number of playing
        // slots, so with slots 0 and 2 playing it is 3.
        for (int i = 0; i < Players.Length; i++) {
            if (Players[i].GetComponent<characterSelect>().playing) {
                numSelectable = i + 1;
            }
        }
    }

    public void next() {
        // Only the unbroken run of selected, playing slots from slot 0 is counted. With slots 0
        // and 1 ready and slot 2 not, numPlayers is 2 even if slot 3 is ready.
        for (int i = 0; i < Players.Length; i++) {
            if (Players[i].GetComponent<characterSelect>().selected && Players[i].GetComponent<characterSelect>().playing) {
                Chars[i] = list[Players[i].GetComponent<characterSelect>().selectedChar];
                numPlayers = i + 1;
            } else {
                break;
            }
        }
    }

    void charReady() {
        // Only this branch copies numPlayers into the controller. Practice is reached only with
        // bots off and numPlayers of 1 or less.
        if (numPlayers > 1 && !controller.bots) {
            controller.numPlayers = numPlayers;
            Application.LoadLevelAsync("LevelSelect");
            readySplash.SetActive(false);
        } else if (controller.bots) {
            Application.LoadLevelAsync("LevelSelect");
            readySplash.SetActive(false);
        } else if (controller.Mode == "Practice") {
            Application.LoadLevelAsync("Practice");
        }
    }
}
