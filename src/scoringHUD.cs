using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class scoringHUD : MonoBehaviour {

    public static scoringHUD scoreDisplaySys;

    private GameController controller;

    public Text textbox;

    // Use this for initialization
    void Start () {
        controller = GameController.controller;
        // Each pop-up destroys its own object one second after Start, so spawners never track or
        // remove them.
        StartCoroutine(kill(1f));
    }

    //Destroys itself after the given time
    IEnumerator kill(float seconds) {
        yield return new WaitForSeconds(seconds);
        Destroy(this.gameObject);
    }
}
