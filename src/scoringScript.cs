/*
 * Scores a finished match and fills in the end screen. Start turns the controller's per-player
 * KOs, damage, deaths and hill points into weighted totals and ranks players by them. It then
 * shows either individual places or a team victory or defeat, and can send one analytics event per
 * player. Awake caches the controller and setup before Start reads them. After that, Update only
 * waits for a Jump press to open the select screen.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;

public class scoringScript : MonoBehaviour {
    /// <summary>
    /// A per-player entry used while ranking. placed marks a player who already has a position, so
    /// two equal scores never claim the same player.
    /// </summary>
    private struct playerScores {
        public int score;
        public int playerNumber;
        public bool placed;
    }

    private GameController controller;
    private GameManager manager;
    private GameSetup setup;
    private float finalPositions;

    private int numPlayers;
    private float[] scores;
    private string[] positions = { "1st", "2nd", "3rd", "4th" };

	private List<int> sortedPlayers = new List<int>();
	private List<int> sortedScore = new List<int>();
    private float[] finalScore;

    public GameObject continueText;
    public Canvas EndScreen;
    public Image[] playerPic;
    public Text[] playerNumText;
    public Text[] playerKillCount;
    public Text[] playerDeathCount;
    public Text[] playerScore;
    public Text[] playerPlace;

    public Color[] playerColor;
    public Image[] playerPlaceImage;

    public Text[] teamScore;
    public Text[] teamPlace;
    public Image[] teamPlaceImage;
    public GameObject[] resultsCanvas;
    public Image[] winner;
    public Sprite[] positionBG;
    public Sprite[] teamPositionBG;
    public GameObject[] playerField;

    public float[] sortingList;
    public Image[] sparkleEffect;

    private int[] koCount;
    public GameObject selectScreen;

	private playerScores[] scoring;

	private float killScore;
	private float damageScoreMultiplier;
	private float hillScoring;
	private float deathPenalty;

    // Use this for initialization
    void Awake() {
        controller = GameController.controller;
        manager = GameManager.manager;
        setup = GameController.controller.GetComponent<GameSetup>();

    }

    void setActiveCanvas() {
        if (controller.teams) {
            resultsCanvas[0].SetActive(false);
            resultsCanvas[1].SetActive(true);
        }
        else {
            resultsCanvas[1].SetActive(false);
            resultsCanvas[0].SetActive(true);
        }
    }

    void calculateScore() {
        // The array is freshly zeroed, so the += steps start from 0. getGameMode must run first
        // because it sets the weight fields. Example in deathmatch: 2 KOs, 30 damage and 1 death
        // give 2*500 + 30*10 - 150 = 1150. Any negative total is raised to 0.
        finalScore = new float[numPlayers];
		getGameMode();
        for (int i = 0; i < numPlayers; i++) {
            finalScore[i] += (controller.KO[i] * killScore);
            finalScore[i] += (controller.damageDealt[i] * damageScoreMultiplier);
            finalScore[i] -= (controller.deaths[i] * deathPenalty);
			finalScore[i] += (controller.kingPoints[i] * hillScoring);
            if (finalScore[i] < 0)
                finalScore[i] = 0;
        }
    }

	void getGameMode(){
		// King mode scores hill points and kills, ignores damage and uses a smaller death penalty.
		// For example, 4 hill points, 1 KO and 2 deaths give 400 + 175 - 100 = 475.
		if (controller.king) {
			Debug.Log ("Calculating king game mode");
			hillScoring = 100;
			killScore = 175;
			damageScoreMultiplier = 0;
			deathPenalty = 50;
		} else {
			Debug.Log ("Calculating deathmatch game mode");
			hillScoring = 0;
			killScore = 500;
			damageScoreMultiplier = 10;
			deathPenalty = 150;
		}
	}

    // Use this for initialization
    void Start() {
        setActiveCanvas();
        // numPlayers must be set before calculateScore, which sizes finalScore from it.
        numPlayers = controller.numPlayers;
        calculateScore();
        // scores, sortingList and finalScore all refer to the same array.
        scores = finalScore;
		sortingList = scores;
		scoring = new playerScores [numPlayers];

		for (int i = 0; i < numPlayers; i++) {
			playerScores temp = new playerScores();
			temp.score = (int)scores [i];
			temp.playerNumber = (i + 1);
			temp.placed = false;
			scoring [i] = temp;
			sortedScore.Add ((int)scores [i]);
		}
			
		// The list is sorted ascending, and the loop below walks it from the highest score down.
		// For each value it takes the first unplaced player with that score, so a tie goes to the
		// lower index. Example: truncated scores 300, 800, 300 sort to 300, 300, 800, giving
		// sortedPlayers 1, 0, 2, so index 0 is "2nd".
		sortedScore.Sort ();

		for (int i = (numPlayers - 1); i >= 0; i--) {
			for (int j = 0; j < numPlayers; j++) {
				if (sortedScore [i] == scoring [j].score && !scoring[j].placed) {
					scoring [j].placed = true;
					sortedPlayers.Add (j);
					break;
				}
			}
		}

        updateStats();

    }

    // Update is called once per frame
    void Update() {
        nextMatch();
    }

    void teamScoring() {
        // Team 1 is the first and third players and team 2 the second and fourth. A tie counts as
        // a team 1 victory.
        int team1 = ((int)finalScore[0] + (int)finalScore[2]);
        int team2 = ((int)finalScore[1] + (int)finalScore[3]);
        
        teamScore[0].text = team1.ToString();
        teamScore[1].text = team2.ToString();

        if (team1 >= team2) {
            teamPlace[0].text = "Victory!";
            sparkleEffect[0].enabled = true;
            teamPlaceImage[0].sprite = teamPositionBG[0];
            teamPlace[1].text = "Defeat";
            teamPlaceImage[1].sprite = teamPositionBG[1];
        }
        else {
            teamPlace[1].text = "Victory!";
            sparkleEffect[1].enabled = true;
            teamPlaceImage[1].sprite = teamPositionBG[0];
            teamPlace[0].text = "Defeat";
            teamPlaceImage[0].sprite = teamPositionBG[1];
        }
    }

    void Results() {
        for (int i = 0; i < numPlayers; i++) {
            playerNumText[i].text = "Player " + (i + 1);
            playerScore[i].text = finalScore[i].ToString();
            playerPic[i].sprite = Resources.Load<Sprite>("Results/" + setup.Chars[i].pic);
            playerKillCount[i].text = controller.KO[i].ToString();
            playerDeathCount[i].text = controller.deaths[i].ToString();
            playerPlace[i].text = Place(i);
            // Only the top-ranked player gets the sparkle effect.
            if (Place(i) == "1st") {
                sparkleEffect[i].enabled = true;
            }
            playerPlaceImage[i].sprite = PlaceBG(i);
            setColor(i);
            // Each player sends a separate gameOver event with rank, score, KOs and deaths.
            if (controller.tracking) {
                string trackedEvent = "gameOver";
                Dictionary<string, object> results = new Dictionary<string, object>();
                results.Add("Rank", playerPlace[i].text);
                results.Add("Score", finalScore[i]);
                results.Add("KOs", controller.KO[i]);
                results.Add("Deaths", controller.deaths[i]);

                UnityAnalytics.CustomEvent(trackedEvent, results);
                
            }
            
        }
    }

    void teamResults() {
        for (int i = 0; i < numPlayers; i++) {
            playerNumText[i].text = "Player " + (i + 1);
            playerScore[i].text = finalScore[i].ToString();
            playerPic[i].sprite = Resources.Load<Sprite>("Results/" + setup.Chars[i].pic);
            playerKillCount[i].text = controller.KO[i].ToString();
            playerDeathCount[i].text = controller.deaths[i].ToString();
            // Unlike Results, this event carries no rank, and no place text or place image is set
            // for players.
            if (controller.tracking) {
                string trackedEvent = "gameOver";
                Dictionary<string, object> results = new Dictionary<string, object>();
                results.Add("Score", finalScore[i]);
                results.Add("KOs", controller.KO[i]);
                results.Add("Deaths", controller.deaths[i]);

                UnityAnalytics.CustomEvent(trackedEvent, results);
            }
        }
        teamScoring();
    }

    void setColor(int player) {
        // Only the RGB of playerColor is copied; the three-argument Color constructor gives an
        // alpha of 1.
        playerNumText[player].color = new Color(playerColor[player].r, playerColor[player].g, playerColor[player].b);
        playerKillCount[player].color = new Color(playerColor[player].r, playerColor[player].g, playerColor[player].b);
        playerDeathCount[player].color = new Color(playerColor[player].r, playerColor[player].g, playerColor[player].b);
        playerPlace[player].color = new Color(playerColor[player].r, playerColor[player].g, playerColor[player].b);
    }

    void updateStats() {
        Debug.Log("Updating stats");
        if (controller.teams) {
            teamResults();
        }
        else {
            Results();
        }
    }

	/// <summary>
	/// sortedPlayers lists player indices in rank order, so the player's position in it selects the
	/// label. PlaceBG uses the same lookup to pick the background sprite.
	/// </summary>
	string Place(int player){
		for (int i = 0; i < numPlayers; i++) {
			if (sortedPlayers [i] == player) {
				return positions [i];
			}
		}
		return null;
	}

	Sprite PlaceBG(int player){
		for (int i = 0; i < numPlayers; i++) {
			if (sortedPlayers [i] == player) {
				return positionBG [i];
			}
		}
		return null;
	}

    void nextMatch() {
        // This is polled every frame. Any of players 1 to 4 pressing Jump shows the select screen
        // and the mouse cursor.
        for (int i = 1; i <= 4; i++) {
            if (Input.GetButtonDown("Jump_P" + i)) {
                selectScreen.SetActive(true);
					Cursor.visible = true;
            }
        }
    }
}
