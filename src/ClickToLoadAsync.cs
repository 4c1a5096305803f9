/*
 * Drives a level-select screen. Players step a scrollbar between stage buttons with the stick, B
 * returns to character select, and a stage click starts an asynchronous load that is held back
 * from activating. The shared buttonState links the methods: FixedUpdate changes it through a
 * delayed coroutine, and Update maps it to the selected button and the scrollbar value. While
 * loading, the cog spins until the delay coroutine marks the game loaded and shows the loaded
 * text; a Jump press then lets the scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ClickToLoadAsync : MonoBehaviour {
    
    GameController controller; 
    public Slider loadingBar;
    public GameObject loadingImage;
    public GameObject loadedText;
    public GameObject loadingText;
    public GameObject loadingCog;
    public GameObject indicators;
    float thetaX = 0f;
    public float thetaZ = 250.0F;
    float thetaY = 0f;
    public float loadDelay = 3.0f;
    bool gameLoaded = false;
    bool selected = false;
    AsyncOperation async;
    float stepSize;
    public float buttonState;
    public Scrollbar bar;
    public Button stage1;
    public Button stage2;
    public GameObject scrollLevel;
    public GameObject left;
    public GameObject right;
    public GameObject topBorder;
    public GameObject bottomBorder;
    public float speedTop = -0.8f;
    public float speedBottom = 0.8f;
    void Awake () {
        controller = GameController.controller;
    }
    
    /// <summary>
    /// Takes a build index. Setting selected stops the B check in Update from leaving the screen
    /// while the load is under way.
    /// </summary>
    public void ClickAsynce (int level){
        print ("loading " + level);
        selected = true;
        loadingImage.SetActive(true);
        scrollLevel.SetActive (false);
        indicators.SetActive (false);
        StartCoroutine (displayLoadingScreen(level));
    } 
    void Start () {
        // Maps a step index onto the scrollbar's 0–1 range; with numberOfSteps of 2 the step size
        // is 1, so state 1 puts the bar at 1.
        stepSize = 1f / (bar.numberOfSteps - 1);
    }
    
    void scrollingBorders () {
        topBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (Time.time* speedTop, 0);
        bottomBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (Time.time * speedBottom, 0);
    }
    void gameReady () {
        if (gameLoaded) {
            loadingText.SetActive(false);
            loadedText.SetActive(true);
            // Input names number players 1–4, so the loop checks the Jump button of each
            // controller.
            for (int i = 1; i < 5; i++) {
                if (Input.GetButtonDown("Jump_P" + i)) {
                    // Letting the pending async operation activate switches to the loaded scene.
                    async.allowSceneActivation = true;
                }
            }
        }   
            
    }
    /// <summary>
    /// The 0.2 s delay is restarted by each new input, so a held stick moves one step once let go.
    /// </summary>
    IEnumerator changeState (float state) {
        yield return new WaitForSeconds (.2f);
        AudioManager.instance.PlaySingle (AudioManager.instance.cogSpin);
        buttonState = state % bar.numberOfSteps;
    }
    void FixedUpdate () {
        for (int i = 1; i < 5; i++) {
            float hor = Input.GetAxis("Horizontal_P"+i);
            if (hor == -1) {
                StopCoroutine("changeState");
                // Adding numberOfSteps − 1 and taking the remainder in changeState steps back by
                // one with wrap-around; with 2 steps, state 0 becomes (0 + 1) % 2 = 1.
                StartCoroutine ("changeState", buttonState + bar.numberOfSteps - 1);  
            }
            else if (hor == 1){
                StopCoroutine("changeState");
                StartCoroutine ("changeState", buttonState + 1);
            }    
        }
        // The cog spins only until the delay coroutine sets gameLoaded.
        if (!gameLoaded) {
            loadingCog.transform.Rotate(thetaX * Time.deltaTime, thetaY * Time.deltaTime, thetaZ * Time.deltaTime);
        }
    }
    void buttonHandler () {
        if (buttonState == 0) {
            stage1.Select();
        }
        else if (buttonState == 1) {
            stage2.Select();
        }
    }
    void Update () {
        buttonHandler ();
        scrollingBorders ();
        // Keeps the scrollbar position in step with the current state every frame.
        bar.value = stepSize * buttonState;
        for (int i = 1; i < 5; i++) {
            if (Input.GetButtonDown("B_P" + i) && !selected) {
                Application.LoadLevel("CharSelect_menu");
            }
        }
    }
    
    IEnumerator displayLoadingScreen (int level) { 
        AudioManager.instance.PlaySingle (AudioManager.instance.menuSelect);      
        loadingCog.gameObject.SetActive(true); 
        async = Application.LoadLevelAsync(level);  
        while (!async.isDone) {
            // Activation stays off while the load runs, so the new scene cannot replace this one
            // before gameReady allows it.
            async.allowSceneActivation = false;
            StartCoroutine (delay());
            yield return null;
        }
    }   
    IEnumerator delay () {
        // After loadDelay seconds the screen counts as ready, whatever the load's progress.
        yield return new WaitForSeconds (loadDelay);
        gameLoaded = true;
        loadingCog.transform.Rotate(thetaX * Time.deltaTime, thetaY * Time.deltaTime, thetaZ * 0);
        gameReady ();
    }
}
