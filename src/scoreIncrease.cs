/*
 * Spawns a short-lived scoringHUD popup under this object whenever the tracked player's king
 * points or score rise, showing the gain scaled by the mode's multiplier. Start records the
 * starting totals and picks the multipliers, and Update compares against those totals each frame.
 */
using UnityEngine;

public class scoreIncrease : MonoBehaviour {

    public GameObject hudScore;
    public int player;
    GameController controller;
    float prevScore;
    float prevHill;
    int damageScoreMultiplier;
    int hillScoring;

    // Use this for initialization
    void Start () {
        controller = GameController.controller;
        prevScore = controller.score[player];
        prevHill = controller.kingPoints[player];
        getGameMode();
    }

    void getGameMode() {
        if (controller.king) {
            // King mode shows each king point as 100 and blocks damage popups. Other modes show
            // damage times 10, so 0.5 damage reads +5.
            hillScoring = 100;
            damageScoreMultiplier = 0;
        } else {
            hillScoring = 0;
            damageScoreMultiplier = 10;
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (prevHill < controller.kingPoints[player]) {
             GameObject newObject = Instantiate(hudScore, transform.position, Quaternion.identity) as GameObject;
            newObject.transform.SetParent(transform);
            newObject.GetComponent<scoringHUD>().textbox.text = "+" + ((controller.kingPoints[player] - prevHill) * hillScoring).ToString();
            prevHill = controller.kingPoints[player];
        }

        if (prevScore < controller.score[player] && !controller.king) {
            GameObject newObject = Instantiate(hudScore, transform.position, Quaternion.identity) as GameObject;
            newObject.transform.SetParent(transform);
            newObject.GetComponent<scoringHUD>().textbox.text = "+" + ((controller.score[player] - prevScore) * damageScoreMultiplier).ToString();
            prevScore = controller.score[player];
        } else {
            // In king mode the score is still tracked here, so damage never builds up into a later
            // popup.
            prevScore = controller.score[player];
        }
    }
}
