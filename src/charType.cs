/*
 * Activates one of three canvases depending on GameController's mode and teams flag, and scrolls
 * two border textures continuously.
 */
using UnityEngine;

public class charType : MonoBehaviour {
    GameController controller;
    public Canvas regular;
	public Canvas team;
    public Canvas practice;
	public GameObject topBorder;
	public GameObject bottomBorder;
	public float speedTop = 0.4f;
	public float speedBottom = -0.4f;

	// Use this for initialization
	void Awake () {
        controller = GameController.controller;
	}
	
	/// <summary>
	/// The offset is computed from Time.time rather than added to; at 5 s, top is 2.0 and bottom is
	/// -2.0.
	/// </summary>
	void scrollingBorders()
	{
		//Scroll texture on panel
		topBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedTop, 0);
		bottomBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedBottom, 0);
	}

	void Start () {
        // Practice is checked first, so it wins even when teams is set.
        if(controller.Mode == "Practice")
        {
            practice.gameObject.SetActive(true);
        }
        else if(controller.teams)
		{
			team.gameObject.SetActive(true);
		}
        else {
            regular.gameObject.SetActive(true);
        }
    }
	
	void Update () {
		scrollingBorders();
	}
}
