/*
 * Edits GameController.tracking through a toggle. Start copies the stored value into the toggle
 * and its label. Update writes the toggle back to the controller every frame. A B press returns to
 * the options carousel by re-enabling Options, ButtonSelect and its buttons, then deactivating
 * this object.
 */
using UnityEngine;
using UnityEngine.UI; 
using System.Collections;

public class Tracking_menu : MonoBehaviour {
	
	private GameController controller;
	private MenuManager menuManager;
	public GameObject optionsMenu;
	
	public Button trackingButton;
	
	public Text trackingSet;
	
	public Toggle trackingMode;
	
	private int buttonState;
	
	void OnEnable () {
		trackingButton.Select();
	}
	
	// Use this for initialization
	void Start () {
		controller = GameController.controller;
		menuManager = MenuManager.menuManager;
		
		if(controller.tracking)
        {
            trackingSet.text = "On";
            trackingMode.isOn = true;
        }
        else
        {
            trackingSet.text = "Off";
            trackingMode.isOn = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
		// Reselecting every frame keeps focus on the single button.
		trackingButton.Select();
		
		// The controller is overwritten every frame, so the toggle is the only source of the
		// setting while this screen is open.
		if(trackingMode.isOn)
        {
            trackingSet.text = "On";
            controller.tracking = true;
        }
        else if(!trackingMode.isOn)
        {
            trackingSet.text = "Off";
            controller.tracking = false;
        }
		
		//return to options
		for(int i = 1; i <= 4; i++)
		{
			if(Input.GetButtonDown("B_P" + i))
			{
				optionsMenu.GetComponent<ButtonSelect>().enabled = true;
				optionsMenu.GetComponent<Options>().enabled = true;
				optionsMenu.GetComponent<Options>().setButton(true);
				gameObject.SetActive(false);			
			}
		}
	}
	IEnumerator backButton()
	{
		AudioManager.instance.PlaySingle(AudioManager.instance.cogSpin);
		yield return new WaitForSeconds(1.0f);
		enabled = false;
	}
	
	public void toggleTracking()
	{
		// The flip is written to the controller on the next Update.
		trackingMode.isOn = !trackingMode.isOn;
		AudioManager.instance.PlaySingle(AudioManager.instance.cogSpin);
		buttonState = 1;
	}
}
