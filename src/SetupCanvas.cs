/*
 * Shows resultsCanvas[1] in team mode and resultsCanvas[0] otherwise, and scrolls the top and
 * bottom border textures horizontally in opposite directions.
 */
using UnityEngine;

public class SetupCanvas : MonoBehaviour {

    public GameObject[] resultsCanvas;
    public GameObject topBorder;
    public GameObject bottomBorder;
    public float speedTop = 0.4f;
    public float speedBottom = -0.4f;

    /// <summary>
    /// This field initializer runs when the component is created, so GameController.controller must
    /// already be set by then.
    /// </summary>
    GameController controller = GameController.controller;

    void Awake () {
        setActiveCanvas();
    }

    void Update() {
        topBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedTop, 0.0f);
        bottomBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedBottom, 0.0f);
    }

    void setActiveCanvas(){
        if (controller.teams) {
            resultsCanvas[0].SetActive(false);
            resultsCanvas[1].SetActive(true);
        } else {
            resultsCanvas[1].SetActive(false);
            resultsCanvas[0].SetActive(true);
        }
    }
    
}
