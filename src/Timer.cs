/*
 * Runs the match clock and the end of the match. Awake takes the match length from the controller
 * and sets startTime one minute lower, so the opening seconds count as a start countdown.
 * FixedUpdate calls timerUpdate, which counts down, switches from the countdown to the clock and
 * raises the last-ten-seconds warning. It also ends the match when time runs out, when one player
 * or fewer is alive, or when the last two team players share a team. loadResults then shows the
 * doors, plays the door sound and loads ScoreScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Timer : MonoBehaviour {

    private GameController controller;

    public static Timer timer;

    /// <summary>
    /// count makes sure the results sequence starts once, whichever end condition fires first.
    /// </summary>
    int count;
    public GameObject doors;

    public float seconds = 3f;
    public Light[] lights;
    public Color lightColour;

    public float minutes;
    float startTime;
    
    public Text timerText;
    public Text gameOver;
    public Text nearlyOver;
    public Text startCountdown;
    public Text resultsWinner;
    public Text resultsPlayers;
    private Color32 barColor;

    public Image clockUI;

    bool startMatch;

    public GameObject topBorder;
    public GameObject bottomBorder;
    public float speedTop = 0.4f;
    public float speedBottom = -0.4f;

    public AudioClip alarm;
    AudioSource source;

    public Image resultBG;

    void Awake() {
        controller = GameController.controller;
        timer = this;
        source = GetComponent<AudioSource>();
        minutes = controller.timeMinutes;
        // In a 3-minute match, startTime is 2. The opening 3 seconds run while minutes is still 3
        // and show as the countdown, and the rollover to 2:59 starts the clock.
        startTime = controller.timeMinutes-1;

    }

    void Start () {
        gameOver.enabled = false;
        nearlyOver.enabled = false;
        StartCoroutine(wait());
    }

    void OnLevelWasLoaded(int level) {
        if (level == 8) {

        }
    }

    //Timer, start scrolling borders, results details.
    void FixedUpdate () {
        timerUpdate();
        if (gameOver.enabled) {
            source.Stop();
        }
        scrollingBorders();
    }

    void scrollingBorders() {
        if (timer.nearlyOver.enabled) {
            speedTop = 5f;
            speedBottom = -5f;
        }

        if (startMatch){
            topBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedTop, 0.0f);
            bottomBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedBottom, 0.0f);
        }
    }

    public void timerUpdate() {
        if (seconds <= 0){
            // When seconds reach zero they wrap to 59 and a minute is taken off. With no minutes
            // left, both are pinned at 0, which the end check below catches.
            seconds = 59;
            if (minutes >= 1){
                minutes -= 1;
            } else {
                minutes = 0;
                seconds = 0;
                timerText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
            }
        } else {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the clock advances
            // in fixed steps.
            seconds -= Time.deltaTime;
            if(minutes > startTime){
                timerText.enabled = false;
                startCountdown.text = seconds.ToString("f0");
                if (seconds < 1){
                    startCountdown.text = "GO!";
                }
            } else if(minutes <=  startTime && seconds <= 59){
                clockUI.transform.Rotate(0, 0, 50 * Time.deltaTime);
                timerText.enabled = true;
                startCountdown.enabled = false;
            }

            //Hurry up
            if(minutes == 0  && seconds <= 10){
                // The loop stops one short of the last light, which keeps its colour.
                for (int i = 0; i < lights.Length-1; i++){
                    lights[i].color = lightColour;
                    lights[i].intensity = 4;
                }
                timerText.enabled = false;
                nearlyOver.text = seconds.ToString("f0");
                nearlyOver.enabled = true;
                clockUI.transform.Rotate(0, 0, 175 * Time.deltaTime);
                for (int i = 0; i < controller.numPlayers; i ++) {
                    controller.hudHolder[i].transform.Rotate(0, 0, 175 * Time.deltaTime);
                }
            }
        }

        // Rounding matches the f0 format, so 9.4 seconds shows as 1:09 and 9.6 seconds as 1:10.
        if (Mathf.Round(seconds) <= 9) {
            timerText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
        } else {
            timerText.text = minutes.ToString("f0") + ":" + seconds.ToString("f0");
        }

        //End game when all are on the same team in team mode
        if (controller.teams && controller.PlayersAlive == 2) {
            GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
            if (Players[0].GetComponent<PlayController>().team == Players[1].GetComponent<PlayController>().team && count == 0) {
                gameOver.enabled = true;
                nearlyOver.enabled = false;
                controller.afterSuper[2].SetActive(true);
                count += 1;
                StartCoroutine(loadResults());
            }
        }

        //Checks to see if players still alive, otherwise switch scenes
        if (minutes == 0 && seconds == 0  || controller.PlayersAlive <= 1) {
            if (count == 0) {
                // When time runs out with several players alive, each remaining player drops scrap
                // worth both of its scrap counters and is destroyed before the results load.
                if (controller.PlayersAlive > 1){
                    GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
                    foreach (GameObject player in Players) {
                        PlayController target = player.GetComponent<PlayController>();
                        controller.spawnScrap(player, target.scrapCount + target.scrapCountLevel2, false);
                        Destroy(player);
                    }
                }

                nearlyOver.enabled = false;
                count += 1;
                StartCoroutine(loadResults());
            }
        }
    }

    IEnumerator loadResults () {
        Debug.Log("load called");
        // The waits space out the doors appearing, the door sound and the scene change.
        yield return new WaitForSeconds(1);
        doors.SetActive(true);
        yield return new WaitForSeconds(1);
        AudioManager.instance.PlaySingle(AudioManager.instance.sfxTitleDoor);
        yield return new WaitForSeconds(2);
        controller.afterSuper[2].SetActive(false);
        Application.LoadLevel("ScoreScreen");
        Debug.Log("loaded");
    }

    IEnumerator wait() {
        yield return new WaitForSeconds (1.7f);
        startMatch = true;
    }
}
