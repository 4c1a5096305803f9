/*
 * Drives a settings screen built from menuList entries, each a row of buttons backed by a
 * scrollbar. List 0 is the mode, 1 the lives, 2 the time, and 3 the bot count. Horizontal input
 * cycles buttonState within the current list, and vertical input cycles currentList. Each Update
 * writes the indices into the scrollbars and converts the first three lists into team, bots,
 * numPlayers, numLives and timeMinutes. select() copies these into GameController and loads
 * character select.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SingleSettings : MonoBehaviour {
	
	private GameController controller;
	private Timer timeSettings;
	private float stepSize;
	public GameObject gameMode;
	public Text note;
	public GameObject AIMenu;
	private bool enabled;
	private bool team;
	
	public int numPlayers = 1;
	private int numLives = -1;
	private bool bots = true;
	private int currentList;
	private int length;
	
	public Text modeDescription;
	public Image imageVS;
	public Image imageKOH;
	
	private int timeMinutes;
	
	[System.Serializable]
	public struct menuList
	{
		public Button[] buttons;
		public Scrollbar bar;
		public int buttonState;
	}
	
	public menuList[] menus;

	void OnEnable () {
		// The list and button indices survive disabling, so re-entering restores the last
		// highlighted button.
		menus[currentList].buttons[menus[currentList].buttonState].Select();
	}

	// Use this for initialization
	void Start () {
		controller = GameController.controller;
		timeSettings = Timer.timer;
		length = menus.Length;
	}
	
	IEnumerator changeState(int state)
	{
		yield return new WaitForSeconds(0.2f);
		// The modulo wraps past the last step back to 0.
		menus[currentList].buttonState = state % menus[currentList].bar.numberOfSteps;
	}
	
	IEnumerator changeList(int state)
	{
		yield return new WaitForSeconds(0.2f);
		currentList = state % length;
	}

	void FixedUpdate () {
		for(int i = 1; i <= 4; i++)
		{
			float h = Input.GetAxis("Horizontal_P" + i);
			if(h == -1)
			{
				StopCoroutine("changeState");
				// Moving left adds numberOfSteps - 1 instead of subtracting 1, which avoids a
				// negative modulo; with 3 steps, 0 + 2 = 2 and 2 % 3 = 2.
				StartCoroutine(changeState(menus[currentList].buttonState + (menus[currentList].bar.numberOfSteps -1)));
			}
				
			else if(h == 1)
			{
				StopCoroutine("changeState");
				StartCoroutine(changeState(menus[currentList].buttonState + 1));
			}

			float v = Input.GetAxis("Vertical_P" + i);
			if(v == 1)
			{
				StopCoroutine("changeList");
				// Moving up adds length - 1 in the same way; with length 4, list 0 goes to 3.
				StartCoroutine(changeList(currentList + (length -1)));
			}
				
			else if(v == -1)
			{
				StopCoroutine("changeList");
				StartCoroutine(changeList(currentList + 1));			
			}
		}
	}
	
	/// <summary>
	/// Modes 1 and 2 shrink length by one, which takes the last list (the bot count) out of
	/// vertical cycling and the scrollbar update, and hides AIMenu.
	/// </summary>
	void modeMenu(int menu)
	{
		switch(menus[menu].buttonState)
		{	
		case 0:
			AIMenu.SetActive(true);	
			length = menus.Length;
			team = false;
			bots = true;	
			break;
		case 1:
			AIMenu.SetActive(false);
			length = menus.Length - 1;
			numPlayers = 1;
			team = false;
			bots = false;
			break;
		case 2:
			AIMenu.SetActive(false);
			length = menus.Length - 1;
			numPlayers = 4;
			team = true;
			bots = true;	
			break;
		}
	}
	
	void livesMenu(int menu)
	{
		// Index 9 maps to -1; any other index n gives n + 1 lives, so index 0 gives 1 life.
		if(menus[menu].buttonState == 9)
			numLives = -1;

		else
			numLives = menus[menu].buttonState + 1;
	}
	
	void timeMenu(int menu)
	{
		timeMinutes = menus[menu].buttonState + 1;
	}

	// Update is called once per frame
	void Update () {
		for(int i = 0; i < length; i++)
		{
			// With 10 steps the step is 1/9, so index 9 sets the scrollbar value to 1.
			stepSize = 1.0f / ( menus[i].bar.numberOfSteps - 1 );
			menus[i].bar.value = stepSize * menus[i].buttonState;
		}

		menus[currentList].buttons[menus[currentList].buttonState].Select();
		
		modeMenu(0);
		livesMenu(1);
		timeMenu(2);
		
		// Only mode 0 (no teams, with bots) reads list 3; index 0 gives 2 players.
		if(!team && bots){
			numPlayers = menus[3].buttonState + 2;
		}
		
		for(int i = 1; i <=4; i++)
		{
			// B restores the game mode screen: its components and buttons, the description and the
			// images are turned back on, then this object is deactivated.
			if(Input.GetButtonDown("B_P" + i))
			{
				gameMode.GetComponent<ButtonSelect>().enabled = true;
				gameMode.GetComponent<Game_mode>().enabled = true;
				gameMode.GetComponent<Game_mode>().setButton(true);
				gameObject.SetActive(false);
				modeDescription.gameObject.SetActive(true);
				imageVS.enabled = true;
				imageKOH.enabled = true;
			}
		}
	}
	
	//should call game controller to setup all this setting
	public void select()
	{
        // The values come from the last Update, and the scene load runs asynchronously.
        controller.teams = team; 
        controller.bots = bots;
        controller.numPlayers = numPlayers; 
		controller.numLives = numLives;
        controller.timeMinutes = timeMinutes;
		
		Application.LoadLevelAsync("CharSelect_menu");
	}
}
