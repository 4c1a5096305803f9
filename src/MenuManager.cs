/*
 * Switches menus by activating one named canvas GameObject from menuCanvas and deactivating the
 * rest. The public button handlers play the select sound and then call switchCanvas. The main-menu
 * handlers do nothing while Main_menu's spinCog shows a carousel transition.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	
	private GameManager manager;
	public static MenuManager menuManager;
	public GameObject mainMenu;
	public GameObject[] menuCanvas;
	public Canvas titleScreenCanvas;
	public Canvas mainMenuCanvas;
	public Canvas optionsMenuCanvas;
	
	// Use this for initialization
	void Awake () {
		manager = GameManager.manager;
		// Set in Awake so that scripts reading MenuManager.menuManager in their Start find it.
		menuManager = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void switchCanvas(string newCanvas)
	{
		//active canvas become false
		setActiveCanvas(findCanvas(newCanvas));
		Debug.Log("Loaded " + newCanvas);
	}
	
	/// <summary>
	/// Null slots in menuCanvas are skipped while the others are turned off.
	/// </summary>
	void setActiveCanvas(GameObject activeCanvas)
	{
		//turn off all other menus
		for(int i = 0; i < menuCanvas.Length; i++)
		{
			if(menuCanvas[i] != null)
				menuCanvas[i].SetActive(false);
		}
		
		//turn active canvas on
		activeCanvas.SetActive(true);
	}
	
	GameObject findCanvas(string canvasName)
	{
		for(int i=0; i < menuCanvas.Length; i++)
		{
			// The first entry whose GameObject name matches exactly is returned, so the names
			// passed by the handlers must match the canvas names.
			if(menuCanvas[i].name == canvasName)
			{
				Debug.Log(menuCanvas[i]);
				return menuCanvas[i];
			}
				
		}
		return null;
		
	}
	
	//Button functions
	public void returnToMainMenu()
	{
		AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
		switchCanvas("MainMenuCanvas");
	}
	
	public void quitGame()
	{
		// Clicks are ignored while the main menu cog is spinning, so a transition cannot be
		// interrupted.
		if(!mainMenu.GetComponent<Main_menu>().spinCog)
		{
			AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
			Application.Quit();
		}
	}
	
	public void optionsMenu()
	{
		if(!mainMenu.GetComponent<Main_menu>().spinCog)
		{
			AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
			switchCanvas("OptionsMenuCanvas");
		}
	}
	
	public void playGame()
	{
		if(!mainMenu.GetComponent<Main_menu>().spinCog)
		{
			AudioManager.instance.PlaySingle(AudioManager.instance.menuSelect);
			switchCanvas("GameModeCanvas");
		}
	}
	
}
