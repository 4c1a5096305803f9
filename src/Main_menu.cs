/*
 * Runs a three-entry main menu carousel (Options = 0, Play = 1, Quit = 2) that any of four players
 * can steer with their axes. FixedUpdate turns a full axis press into a changeState coroutine
 * aimed at the neighbouring index, and that coroutine picks which image fades in and which fades
 * out. It also raises spinCog, scrolls the borders for 0.25 s, and only then commits buttonState.
 * Update spins the cog and crossfades while spinCog is set, and every frame reselects the button
 * for buttonState. MenuManager reads spinCog to ignore clicks during a transition.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Main_menu : MonoBehaviour {
	
	private GameController controller;
	private MenuManager menuManager;
	public Image progressBar;
	public Scrollbar bar;
	public Image Play;
	public Image Options;
	public Image Quit;
	private float startTime;
	private Image Visible;
	private Image Hidden;
	private float loadProgress;
	private float stepSize;
	public GameObject playButton;
	public GameObject optionsButton;
	public GameObject quitButton;
	private Animation anim;
	private Transform selectCog;
	public Text top;
	public Text bottom;
	public Image left;
	public Image right;
	public bool spinCog;
	private int direction;
	public Vector3 originalPosition;
	public float buttonState;
	private bool scroll;
	public GameObject topBorder;
	public GameObject bottomBorder;
	public float speedTop = -0.8f;
	public float speedBottom = 0.8f;

	// Use this for initialization
	void Start () {
		controller = GameController.controller;
		menuManager = MenuManager.menuManager;
		
		// The Play button's start position, which posCheck uses as the centre of a 10-unit box.
		originalPosition = playButton.transform.position;
		
		// When several children carry an Animation, the last one found becomes selectCog; Update
		// rotates it whenever spinCog is set, so one must exist before the first transition.
		foreach(Transform child in transform)
		{
			if(child.GetComponent<Animation>() != null)
			{
				anim = child.GetComponent<Animation>();
				selectCog = child;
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
	/// Entering state 1 from either side hides whichever image was visible, Options or Quit; if
	/// Play is already visible, Hidden keeps its previous value.
	/// </summary>
	IEnumerator changeState(float state)
	{
		if(state == 0)
		{
			Visible = Options;
			Hidden = Play;
		}
		else if(state == 1)
		{
			if(Visible != Play)
				Hidden = Visible;
			Visible = Play;
		}
		else if(state == 2)
		{
			Visible = Quit;
			Hidden = Play;
		}
		
		spinCog = true;
		AudioManager.instance.PlaySingle(AudioManager.instance.cogSpin);
		// Update measures the crossfade from this time; at a factor of 4 the fade finishes after
		// 0.25 s, matching the wait below.
		startTime = Time.time;
		
		scroll = true;
		yield return new WaitForSeconds(0.25f);
		scroll = false;
		
		// buttonState changes only after the wait, so the old button stays highlighted for 0.25 s
		// and spinCog blocks new input until then.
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
			optionsButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = false;
		}
		else if(buttonState == 1)
		{
			playButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = true;
		}
		else if(buttonState == 2)
		{
			quitButton.GetComponent<Button>().Select();
			right.enabled = false;
			left.enabled = true;
		}
	}

	void FixedUpdate () {
		for(int i = 1; i <=4; i++)
		{
			float v = Input.GetAxis("Vertical_P" + i);
			float h = Input.GetAxis("Horizontal_P" + i);

			// Only a full deflection of exactly 1 or -1 counts; up or left moves toward index 0.
			// StartCoroutine runs changeState up to its first yield, so spinCog is already true
			// and later players in this loop are ignored.
			if((v == 1 || h == -1) && !spinCog)
			{
				if(buttonState != 0)
				{
					// The sign of these speeds sets which way scrollingBorders moves each border
					// while scroll is true.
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
				if(buttonState != 2)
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
			// The children counter-rotate by the same amount, so their net rotation cancels while
			// the cog turns.
			selectCog.Rotate(0,0,direction*Time.deltaTime*200);
			foreach(Transform child in selectCog)
			{
				child.Rotate(0,0,-direction*Time.deltaTime*200);
			}
			// The Lerp factor is clamped to 1; for example, 0.1 s in gives 0.4, so Visible is 40%
			// of the way from clear to white while Hidden is 60%.
			Visible.color = Color.Lerp(Color.clear, Color.white, (Time.time - startTime)*4);
			Hidden.color = Color.Lerp(Color.white, Color.clear, (Time.time - startTime)*4);
		}
		
		buttonHandler();
		scrollingBorders();
		
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}
	
	IEnumerator displayLoadingScreen()
	{
		progressBar.enabled = true;
		progressBar.transform.localScale = new Vector3(loadProgress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);

		AsyncOperation async = Application.LoadLevelAsync("CharSelect_menu");
		
		while(!async.isDone)
		{
			// The bar's x scale follows the load progress, from 0 up to 1.
			progressBar.transform.localScale = new Vector3(async.progress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
			yield return null;
		}
	}
}
