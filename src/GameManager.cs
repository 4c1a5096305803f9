/*
 * Holds the scene's split-screen and practice-menu canvases, HUD anchors, buttons, lights, spawn
 * points and player slot objects, and exposes them through the static manager set in Awake.
 * GameSetup reads it to choose between Players, TeamPlayers and PracticePlayers for the current
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    public static GameManager manager;

    //Holds player canvas for split screen
    public Canvas canvas2P;
    public Canvas canvas3P;
    public Canvas canvas4P;
    public Canvas canvasTeam;
    public Canvas selectedCanvas;

    //Menu system for Practice mode
    public Canvas etcCanvas;
    public Canvas pauseScreen;
    public Canvas commandListSpash;
    public Canvas trainingCanvas;
    public Image resultBG;

    public GameObject hudPos2;
    public GameObject hudPos3;
    public GameObject hudPos4;
    public GameObject teamPos;
    public GameObject scoreText;

    //Gives buttons their differing functions based on where they are
    public Button contButton;
    public Button restButton;
    public Button trainingButton;
    public Button commandList;
    public Button quitButton;
    public Button menuButton;
    public Button rematchButton;
    public Button levelButton;
    public Button characterButton;

    public GameObject selectScreen;
    public GameObject super;
    public GameObject[] afterSuper;
    public GameObject[] death;
    public Light[] lights;
    public GameObject[] spawnPoints;
    public GameObject[] Players;
    public GameObject[] TeamPlayers;
    public GameObject[] PracticePlayers;
    public GameObject[] eventSys;

    public bool teams;

    void Awake() {
        // Each instance overwrites the static on Awake, so the manager of the newest loaded scene
        // replaces the one before it.
        manager = this;
    }
    
	void Start () {
	
	}
	
	void Update () {
	}
}
