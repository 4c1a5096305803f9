/*
 * Runs a pause menu with a command-list screen and one move-list panel per character, reading
 * input from players 1 to 4 each frame. loadMoveList opens a panel, hides the other character
 * buttons and records the choice in selected. Each B press then backs out one level: buttonHandler
 * closes an open panel, and with no panel open the command list returns to the pause splash.
 */
using UnityEngine;
using UnityEngine.UI;

public class pauseScreen : MonoBehaviour {
	public Canvas commandListSplash;
	public Canvas pauseSplash;

	/// <summary>
	/// Character index 1 to 4 of the last opened move list. Element 0 of charCommands and
	/// characterButton is never touched here.
	/// </summary>
	private int selected = 1;
	public Button commandList;
	public Button[] characterButton;
	public GameObject buttons;

	public GameObject[] charCommands;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 1; i <= 4; i++) {
			if (Input.GetButtonDown ("B_P" + i)) {
				// This is checked before buttonHandler closes a panel, so a press that closes a
				// move list does not also leave the command list in the same frame.
				if (commandListSplash.gameObject.activeSelf && !charCommands[selected].activeSelf) {
					commandListSplash.gameObject.SetActive (false);
					pauseSplash.gameObject.SetActive (true);
					commandList.GetComponent<Button> ().Select ();
				}
				buttonHandler ();
			}
			if (commandListSplash.gameObject.activeSelf && Input.GetButtonDown ("Pause_P"+i)) {
				commandListSplash.gameObject.SetActive (false);
				buttons.SetActive (true);
			}
		}
	}

	void buttonHandler(){
		if (charCommands [1].activeSelf) {
			charCommands [1].SetActive (false);
			for (int i = 1; i <= 4; i++) {
				if (i != selected) {
					characterButton [i].gameObject.SetActive (true);
				}
			}
			characterButton [1].Select ();
		}
		if (charCommands [2].activeSelf) {
			charCommands [2].SetActive (false);
			for (int i = 1; i <= 4; i++) {
				if (i != selected) {
					characterButton [i].gameObject.SetActive (true);
				}
			}
			characterButton [2].Select ();
		}
		if (charCommands [3].activeSelf) {
			charCommands [3].SetActive (false);
			for (int i = 1; i <= 4; i++) {
				if (i != selected) {
					characterButton [i].gameObject.SetActive (true);
				}
			}
			characterButton [3].Select ();
		}
		if (charCommands [4].activeSelf) {
			charCommands [4].SetActive (false);
			for (int i = 1; i <= 4; i++) {
				if (i != selected) {
					characterButton [i].gameObject.SetActive (true);
				}
			}
			characterButton [4].Select ();
		}
	}

	public void loadMoveList(int character){
		AudioManager.instance.PlaySingle (AudioManager.instance.menuSelect);
		// The character index must be 1 to 4, the range that the loops here and in buttonHandler
		// use.
		charCommands [character].SetActive (true);
		for (int i = 1; i <= 4; i++) {
			if (i != character) {
				characterButton [i].gameObject.SetActive (false);
			}	
		}
		selected = character;
	}
}
