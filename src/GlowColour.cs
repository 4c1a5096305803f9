/*
 * At Start, it tints the renderer's material by the root PlayController's player slot, and each
 * frame it drives the shader's _Leveling value while that player is leveling.
 */
using UnityEngine;

public class GlowColour : MonoBehaviour {

    bool leveling;
    public float t;

    GameController controller;

    // Use this for initialization
    void Start() {
        controller = GameController.controller;
        switch (transform.root.GetComponent<PlayController>().playerInt) {
            case 0:
                GetComponent<Renderer>().material.SetColor("_Color", Color.red);
                break;
            case 1:
                GetComponent<Renderer>().material.SetColor("_Color", Color.blue);
                break;
            case 2:
                GetComponent<Renderer>().material.SetColor("_Color", Color.green);
                // In team mode, slots 2 and 3 take half-white shades of the red and blue given to
                // slots 0 and 1.
                if (controller.teams) {
                    GetComponent<Renderer>().material.SetColor("_Color", Color.Lerp(Color.red, Color.white, 0.5f));
                }
                break;
            case 3:
                GetComponent<Renderer>().material.SetColor("_Color", Color.yellow);
                if (controller.teams) {
                    GetComponent<Renderer>().material.SetColor("_Color", Color.Lerp(Color.blue, Color.white, 0.5f));
                }
                break;
        }
    }

    //FX Flashes when player levels
    void Update() {
        leveling = transform.root.GetComponent<PlayController>().Leveling;
        if (leveling) {
            // PingPong at eight times game time sweeps from 0 to 1 and back every quarter second.
            t = Mathf.PingPong(Time.time * 8, 1f);
            GetComponent<Renderer>().material.SetFloat("_Leveling", t);
        } else {
            t = 0f;
            GetComponent<Renderer>().material.SetFloat("_Leveling", t);
        }
    }
}
