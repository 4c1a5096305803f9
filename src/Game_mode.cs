/*
 * Runs the game-mode menu, where buttonState indexes Practice 0, VS 1 and King 2. A stick push
 * from any of players 1–4 in FixedUpdate starts changeState, which chooses which mode image fades
 * in, spins the cog and scrolls the borders for 0.25 s before storing the new index. Update
 * animates from that state, selects the matching button and shows its description. spinCog blocks
 * input and mode choices while a change runs. Practice sets controller fields and loads character
 * select; VS and King open the single-player options and switch this menu off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Game_mode : MonoBehaviour {
    GameController controller;
    MenuManager menuManager;

    public Scrollbar bar;

    float loadProgress;
    float stepSize;
    public GameObject practiceButton;
    public GameObject singleButton;
    public GameObject multiButton;
    Animation anim;
    public Transform selectCog;
    bool spinCog;
    int direction;
    public Image left;
    public Image right;
    public Image imageVS;
    public Image imageKOH;
    public Image imagePrac;

    float startTime;
    Image Visible;
    Image Hidden;
    
    public float buttonState;
    public GameObject singleOptions;
    public Text modeDescription;

    public Vector3 originalPosition;

    bool scroll;
    public GameObject topBorder;
    public GameObject bottomBorder;
    public float speedTop = -0.8f;
    public float speedBottom = 0.8f;

    void Start () {
        controller = GameController.controller;
        menuManager = MenuManager.menuManager;
        // The VS button's start position, which posCheck uses as the centre of a ±10 unit box.
        originalPosition = singleButton.transform.position;
        // The image of the mode the menu opens on is the one showing, for the first change to fade.
        Visible = (buttonState == 0) ? imagePrac : (buttonState == 2) ? imageKOH : imageVS;
        // Among the direct children, the last one that has an Animation component ends up in anim.
        foreach (Transform child in transform) {
            if (child.GetComponent<Animation>() != null) {
                anim = child.GetComponent<Animation>();
            }
        }
    }
    
    void scrollingBorders () {
        if (scroll) {
            // Offsets build up each frame by the speeds FixedUpdate last set, so the scroll runs
            // in the direction of the change.
            topBorder.GetComponent<Renderer>().material.mainTextureOffset += new Vector2 (speedTop, 0);
            bottomBorder.GetComponent<Renderer>().material.mainTextureOffset += new Vector2 (speedBottom, 0);
        }
    }
    /// <summary>
    /// Images are picked first so that Update fades Visible in and Hidden out while spinCog is set;
    /// the new index is stored only after the 0.25 s wait.
    /// </summary>
    IEnumerator changeState (float state) {
        if (state == 0) {
            Visible = imagePrac;
            Hidden = imageVS;
        }
        else if (state == 1) {
            // When moving to VS from either side, the image shown before becomes the one to fade
            // out; if VS was already showing, Hidden keeps its old value.
            if (Visible != imageVS) {
                Hidden = Visible;
            }
            Visible = imageVS;
        }
        else if (state == 2) {
            Visible = imageKOH;
            Hidden = imageVS;
        }
        spinCog = true;
        AudioManager.instance.PlaySingle (AudioManager.instance.cogSpin);
        startTime = Time.time;
        scroll = true;
        yield return new WaitForSeconds (.25f);
        scroll = false;
        buttonState = state;
        spinCog = false;
    }
    /// <summary>
    /// True when the button lies strictly within 10 units of originalPosition on both x and y; for
    /// example, x of 105 against 100 passes and x of 110 does not.
    /// </summary>
    bool posCheck (GameObject button) {
        return (button.transform.position.x < originalPosition.x + 10 && button.transform.position.x > originalPosition.x - 10 && button.transform.position.y < originalPosition.y + 10 && button.transform.position.y > originalPosition.y - 10);
    }
    void buttonHandler () {
        if (buttonState == 0) {
            practiceButton.GetComponent<Button>().Select();
            right.enabled = true;
            left.enabled = false;
            modeDescription.text = "Practice combos";
        }
        else if (buttonState == 1) {
            singleButton.GetComponent<Button>().Select();
            right.enabled = true;
            left.enabled = true;
            modeDescription.text = "Fight against other players, AI, or in teams";
        }
        else if (buttonState == 2){
            multiButton.GetComponent<Button>().Select();
            right.enabled = false;
            left.enabled = true;
            modeDescription.text = "Gain more points by standing in the glowing areas";
        }
    }
    void FixedUpdate () {
        for (int i = 1; i < 5; i++) {
            float vert = Input.GetAxis("Vertical_P"+i);
            float hor = Input.GetAxis("Horizontal_P"+i);
            if (!spinCog) {
                // Up or left steps toward Practice; at index 0 nothing happens, so there is no
                // wrap-around.
                if (vert == 1 || hor == -1) {
                    if (buttonState != 0) {
                        speedTop = -.005f;
                        speedBottom = .005f;
                        StopCoroutine("changeState");
                        StartCoroutine(changeState (buttonState - 1));
                        direction = -1;
                        // Once a change has started for this player, the down or right check is
                        // skipped.
                        continue;
                    }
                }
                if (vert == -1 || hor == 1){
                    if (buttonState != 2) {
                        speedTop = .005f;
                        speedBottom = -.005f;
                        StopCoroutine("changeState");
                        StartCoroutine (changeState(buttonState + 1));
                        direction = 1;
                    }
                }   
            }
        }
    }
    void Update () {
        if (spinCog) {
            // The cog turns at 200 degrees per second in the direction of the change, and each
            // child turns the opposite way at the same rate.
            selectCog.Rotate (0f, 0f, direction * Time.deltaTime * 200);
            foreach (Transform child in selectCog) {
                child.Rotate (0f, 0f, -direction * Time.deltaTime * 200);
            }
            // The fade factor reaches 1 at 0.25 s (0.25 × 4), which matches changeState's wait; at
            // 0.1 s Visible is 40% of the way to white.
            Visible.color = Color.Lerp (Color.clear,Color.white, (Time.time - startTime) * 4);
            Hidden.color = Color.Lerp (Color.white, Color.clear, (Time.time - startTime) * 4);
        }
        buttonHandler ();
        scrollingBorders ();
        for (int i = 1; i < 5; i++) {
            if (Input.GetButtonDown("B_P" + i) && !spinCog){
                // B returns to the main menu only when no change is running.
                menuManager.returnToMainMenu();
            }
        }
        if( Input.GetKey( KeyCode.Escape) ) {
            Application.Quit();
        }
    }
    public void setButton (bool state) {
        practiceButton.SetActive (state);
        singleButton.SetActive (state);
        multiButton.SetActive (state);
    }
    public void Practice() {
        if (!spinCog) {
            AudioManager.instance.PlaySingle (AudioManager.instance.menuSelect);
            // Practice uses two players with no teams or bots and a lives value of −1, then loads
            // character select in the background.
            controller.Mode = "Practice";
            controller.teams = false;
            controller.bots = false;
            controller.numPlayers = 2;
            controller.numLives = -1;
            Application.LoadLevelAsync("CharSelect_menu");   
        }
    } 
    public void VS() {
        if (!spinCog) {
            AudioManager.instance.PlaySingle (AudioManager.instance.menuSelect);
            controller.Mode = "VS";
            // VS and King hand input to the options panel by disabling this component,
            // ButtonSelect and all three mode buttons.
            singleOptions.SetActive (true);
            modeDescription.gameObject.SetActive (false);
            imageVS.enabled = false;
            GetComponent<Game_mode>().enabled = false;
            GetComponent<ButtonSelect>().enabled = false;
            setButton (false);
        }
    } 
    public void King() {
        if (!spinCog) {
            AudioManager.instance.PlaySingle (AudioManager.instance.menuSelect);
            controller.Mode = "King";
            singleOptions.SetActive (true);
            modeDescription.gameObject.SetActive (false);
            imageKOH.enabled = false;
            GetComponent<Game_mode>().enabled = false;
            GetComponent<ButtonSelect>().enabled = false;
            setButton (false);
        }
    }
}
