/*
 * Runs the five-entry options carousel (Tracking 0, Controls 1, Graphics 2, Audio 3, Credits 4)
 * with the same axis handling as the main menu, but with no image crossfade. Each load method
 * opens one sub-window, disables this component and ButtonSelect, and hides all five buttons. The
 * sub-window's script later re-enables both and calls setButton(true) to come back. Credits loads
 * its own scene instead. A B press from any player returns to the main menu through MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Options : MonoBehaviour {
	
	private GameController controller;
	private MenuManager menuManager;
	public static Options menuOptions;
	private float loadProgress;
	private float stepSize;
	
	public GameObject trackingButton;
	public GameObject controlsButton;
	public GameObject graphicsButton;
	public GameObject audioButton;
	public GameObject creditsButton;
	private Animation anim;
	public Transform selectCog;
	private bool spinCog;
	private int direction;
	public Image left;
	public Image right;
	public float buttonState;
	
	public GameObject trackingWindow;
	public GameObject graphicsWindow;
	public GameObject controlsWindow;
	public GameObject audioWindow;
	
	public Vector3 originalPosition;
	private bool scroll;
	public GameObject topBorder;
	public GameObject bottomBorder;
	public float speedTop = -0.8f;
	public float speedBottom = 0.8f;
	
	/// <summary>
	/// This runs each time the component is re-enabled; buttonHandler then reselects the button for
	/// buttonState on the next Update.
	/// </summary>
	void OnEnable () {
		graphicsButton.GetComponent<Button>().Select();
	}

	// Use this for initialization
	void Start () {
		controller = GameController.controller;
		menuManager = MenuManager.menuManager;
		
		originalPosition = graphicsButton.transform.position;
		
		foreach(Transform child in transform)
		{
			if(child.GetComponent<Animation>() != null)
			{
				anim = child.GetComponent<Animation>();
			}
		}
	}
	
	void scrollingBorders()
	{
		//Scroll texture on panel
		if(scroll)
		{
			topBorder.GetComponent<Renderer>().material.mainTextureOffset += new Vector2(speedTop, 0);
			bottomBorder.GetComponent<Renderer>().material.mainTextureOffset += new Vector2(speedBottom, 0);
		}
		
	}
	
	/// <summary>
	/// Unlike the main menu, this only spins the cog and scrolls the borders for 0.25 s before
	/// committing the new index; no images fade.
	/// </summary>
	IEnumerator changeState(float state)
	{
		spinCog = true;
		AudioManager.instance.PlaySingle(AudioManager.instance.cogSpin);
		
		scroll = true;
		yield return new WaitForSeconds(0.25f);
		scroll = false;
		
		buttonState = state;
		spinCog = false;
	}
	
	bool posCheck(GameObject button)
	{
		if(button.transform.position.x < originalPosition.x + 10f
		   && button.transform.position.x > originalPosition.x - 10f
		   && button.transform.position.y < originalPosition.y + 10f
		   && button.transform.position.y > originalPosition.y - 10f)
			return true;
		return false;
	}

	void buttonHandler()
	{
		// highlight visible button
		if(buttonState == 0)
		{
			trackingButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = false;
		}
		else if(buttonState == 1)
		{
			controlsButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = false;
		}
		else if(buttonState == 2)
		{
			graphicsButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = true;
		}
		else if(buttonState == 3)
		{
			audioButton.GetComponent<Button>().Select();
			right.enabled = false;
			left.enabled = true;
		}
		else if(buttonState == 4)
		{
			creditsButton.GetComponent<Button>().Select();
			right.enabled = false;
			left.enabled = true;
		}
	}

	void FixedUpdate () {
		for(int i = 1; i <=4; i++)
		{
			float v = Input.GetAxis("Vertical_P" + i);
			float h = Input.GetAxis("Horizontal_P" + i);

			// The index is bounded to 0..4: up or left stops at 0, and down or right stops at 4.
			// StartCoroutine sets spinCog before returning, so later players in the loop are
			// blocked.
			if((v == 1 || h == -1) && !spinCog)
			{
				if(buttonState != 0)
				{
					speedTop = -0.005f;
					speedBottom = 0.005f;
					StopCoroutine("changeState");
					StartCoroutine(changeState(buttonState - 1));
					direction = -1;
					continue;
				}	
			}
			if((v == -1 || h == 1) && !spinCog)
			{
				if(buttonState != 4)
				{
					speedTop = 0.005f;
					speedBottom = -0.005f;
					StopCoroutine("changeState");
					StartCoroutine(changeState(buttonState + 1));
					direction = 1;
				}
			}
		}
	}

	void Update () 
	{
	    		
		if(spinCog)
		{
			// The children counter-rotate so their net rotation cancels while the cog turns.
			selectCog.Rotate(0,0,direction*Time.deltaTime*200);
			foreach(Transform child in selectCog)
			{
				child.Rotate(0,0,-direction*Time.deltaTime*200);
			}
		}
		buttonHandler();
		scrollingBorders();
		// Any of the four players' B buttons goes back to the main menu, but not during a
		// transition.
		for(int i = 1; i <= 4; i++)
		{
		    if(Input.GetButtonDown("B_P" + i) && !spinCog)
			    menuManager.returnToMainMenu();
		}
		
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}

	/// <summary>
	/// This hides or shows all five carousel buttons together; the sub-menus call it with true when
	/// they return.
	/// </summary>
	public void setButton(bool state)
	{
		controlsButton.SetActive(state);
		graphicsButton.SetActive(state);
		audioButton.SetActive(state);
		creditsButton.SetActive(state);
		trackingButton.SetActive(state);
	}

	public void loadGraphics()
	{
		if(!spinCog)
		{
			trackingWindow.SetActive(false);
			graphicsWindow.SetActive(true);
			audioWindow.SetActive(false);
			controlsWindow.SetActive(false);
			// Disabling this component stops its Update and FixedUpdate, so carousel input and the
			// B-to-main-menu check stay inactive while a sub-window is open.
			gameObject.GetComponent<Options>().enabled = false;
			gameObject.GetComponent<ButtonSelect>().enabled = false;
			setButton(false);
		}
	}
	
	public void loadControls()
	{
		if(!spinCog)
		{
			trackingWindow.SetActive(false);
			graphicsWindow.SetActive(false);
			audioWindow.SetActive(false);
			controlsWindow.SetActive(true);
			gameObject.GetComponent<Options>().enabled = false;
			gameObject.GetComponent<ButtonSelect>().enabled = false;
			setButton(false);
		}
	}
	
	public void loadAudio()
	{
		if(!spinCog)
		{
			trackingWindow.SetActive(false);
			graphicsWindow.SetActive(false);
			audioWindow.SetActive(true);
			controlsWindow.SetActive(false);
			gameObject.GetComponent<Options>().enabled = false;
			gameObject.GetComponent<ButtonSelect>().enabled = false;
			setButton(false);
		}
	}
	
	public void loadTracking()
	{
		if(!spinCog)
		{
			graphicsWindow.SetActive(false);
			audioWindow.SetActive(false);
			trackingWindow.SetActive(true);
			controlsWindow.SetActive(false);
			gameObject.GetComponent<Options>().enabled = false;
			gameObject.GetComponent<ButtonSelect>().enabled = false;
			setButton(false);
		}
	}
	
	/// <summary>
	/// Credits is a separate scene rather than a window, so nothing is disabled here.
	/// </summary>
	public void loadCredits()
	{
		if(!spinCog)
		{
			Application.LoadLevel("Credits");
		}
	}
}
