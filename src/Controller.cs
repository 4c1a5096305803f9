/*
 * Shows either the controller or the keyboard control layout, chosen by a two-value buttonState
 * that any of players 1–4 flips with the stick. Stick input in FixedUpdate restarts a 0.25 s
 * coroutine that stores the new state, and Update redraws the label and layout from it each frame.
 * Pressing B hands control back to the options menu by re-enabling its ButtonSelect and Options
 * components and deactivating this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Controller : MonoBehaviour {
    public GameObject optionsMenu;
    public GameObject controllerScheme;
    public GameObject keyboardScheme;
    public Text label;
    float buttonState = 0;

    void Update () {
        controlsLayout ();
        for (int i = 1; i < 5; i++) {
            if (Input.GetButtonDown("B_P"+i)) {
                optionsMenu.GetComponent<ButtonSelect>().enabled = true;
                optionsMenu.GetComponent<Options>().enabled = true;
                optionsMenu.GetComponent<Options>().setButton (true);
                gameObject.SetActive (false);
            }
        }   
    }
    void controlsLayout () {
        if(buttonState == 0) {
            label.text = "Controller";
            controllerScheme.SetActive (true);
            keyboardScheme.SetActive (false);
        }
        if(buttonState == 1) {
            label.text = "Keyboard";
            controllerScheme.SetActive (false);
            keyboardScheme.SetActive (true);
        }
    }
    IEnumerator changeState (float state) {
        yield return new WaitForSeconds (.25f);
        buttonState = state % 2;
    }
    void FixedUpdate() {
        for (int i = 1; i < 5; i++) {
            float vert = Input.GetAxis("Vertical_P"+i);
            float hor = Input.GetAxis("Horizontal_P"+i);
            if (vert == 1 || hor == -1){
                StopCoroutine("changeState");
                // buttonState + 2 − 1 taken mod 2 steps back with wrap-around: 0 gives 1 and 1
                // gives 0.
                StartCoroutine ("changeState", buttonState+2-1);
            } 
            else if (vert == -1 || hor == 1){
                StopCoroutine("changeState");
                StartCoroutine ("changeState", buttonState+1);
            }   
        }
    }
}
