/*
 * Handles one player's slot on the character select screen; player is the suffix used in the input
 * axis names. Pause joins the slot, and up or down cycles position over four characters through
 * updatePos after 0.2 s. Jump locks the choice into selectedChar, tints the parent image, and
 * calls GameSetup.next. B clears a locked choice, and a B press with nothing locked loads the menu
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class characterSelect : MonoBehaviour {
	
	public int position = 2;
	public int selectedChar = -1;
	public string player;
	public bool selected;
	public bool playing;
	public GameObject closedPanel;
	public float speed = -0.8f;
	private float stepSize;
	private Scrollbar bar;
	public Image wait;
	private GameSetup setup;
	public GameObject readySplash;
	private GameController controller;
	private bool scroll;
	
	// Use this for initialization
	void Awake () {
		// Each slot hands its readySplash to the shared GameSetup, so the last slot to wake sets
		// it.
		setup = GameController.controller.GetComponent<GameSetup>();
		setup.readySplash = readySplash;
	}

	void Start()
	{
		controller = GameController.controller;
		bar = GetComponent<Scrollbar>();
		// With 4 steps, stepSize is 1/3, and position 3 puts the bar at 1.
		stepSize = 1.0f / (bar.numberOfSteps - 1);
	}
	
	void scrollingBorders()
	{
		if(scroll)
		{
		}
		
	}
	
	IEnumerator updatePos(int pos)
	{
		scroll = true;
		yield return new WaitForSeconds(0.2f);
		AudioManager.instance.PlaySingle(AudioManager.instance.cogSpin);
		scroll = false;
		// Down passes position + 3, so the modulo wraps 0 to 3 without a negative value.
		position = pos % 4;
	}
	
	void FixedUpdate () {
		if(!selected && playing)
		{
			
			float v = Input.GetAxis("Vertical_P" + player);

			if(v == 1 )
			{
				speed = 0.005f;
				StopCoroutine("updatePos");
				StartCoroutine("updatePos", position + 1);
			}
			
			else if(v == -1 )
			{

				speed = -0.005f;
				StopCoroutine("updatePos");
				StartCoroutine("updatePos", position + 3);
			}
		}
	}
	
	void Update () {
		scrollingBorders();
		if(Input.GetButtonDown("Pause_P" + player))
		{
			playing = true;
			closedPanel.SetActive(false);
			setup.toPlay();
		}

		// This check comes before the one below, so a B press while locked only clears the choice;
		// a second press leaves.
		if((Input.GetButtonDown("B_P" + player) && !selected))
			Application.LoadLevelAsync("menu");
		
		if(playing)
		{
			bar.value = stepSize * position;
			
			if(Input.GetButtonDown("Jump_P" + player) && !selected)
			{
				switch(player)
				{
					case "1":
						transform.parent.GetComponent<Image>().color = Color.red;
						break;
					case "2":
						transform.parent.GetComponent<Image>().color = Color.blue;
						break;
					case "3":
						transform.parent.GetComponent<Image>().color = Color.green;
						// In team games, players 3 and 4 get pale red and pale blue, pairing them
						// with players 1 and 2.
						if(controller.teams)
							transform.parent.GetComponent<Image>().color = Color.Lerp(Color.red, Color.white, 0.5f);
						break;
					case "4":
						transform.parent.GetComponent<Image>().color = Color.yellow;
						if(controller.teams)
							transform.parent.GetComponent<Image>().color = Color.Lerp(Color.blue, Color.white, 0.5f);
						break;
				}
				
				selected = true;
				selectedChar = position;
				AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
				setup.next();
			}
				
			if(Input.GetButtonDown("B_P" + player))
			{
				transform.parent.GetComponent<Image>().color = Color.white;
				selected = false;
				selectedChar = -1;
			}
		}
	}
}
