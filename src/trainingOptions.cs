/*
 * Resets the controller's damage and scrap counts for training, copies them into on-screen texts
 * every frame, and scrolls two border textures horizontally.
 */
using UnityEngine;
using UnityEngine.UI;

public class trainingOptions : MonoBehaviour {

    public Text ScrapL1;
    public Text ScrapL2;
    public Text Damage;

    public int ScrapLevel1;
    public int ScrapLevel2;

	private GameController controller;

	public GameObject topBorder;
	public GameObject bottomBorder;
	public float speedTop = 0.4f;
	public float speedBottom = -0.4f;

	void Start () {
		controller = GameController.controller;
		controller.damage = 0;
		controller.scrapCount = 10;
		controller.scrapCount2 = 0;
	}
	
	void Update () {

        ScrapL1.text = controller.scrapCount.ToString();
        ScrapL2.text = controller.scrapCount2.ToString();
        Damage.text = controller.damage.ToString();
		scrollingBorder ();
    }

	void scrollingBorder(){
		// The offset grows with Time.time, so the default opposite-signed speeds scroll the top
		// and bottom borders in opposite directions.
		topBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedTop, 0);
		bottomBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedBottom, 0);
	}
}
