using UnityEngine;

public class Title_screen : MonoBehaviour {
	
	private GameManager manager;
	private MenuManager menuManager;
	
	// Use this for initialization
	void Awake () {
		manager = GameManager.manager;
		menuManager = MenuManager.menuManager;
	}
	
	// Update is called once per frame
	void Update () {
		// Jump or Pause from any of the four players leaves the title screen.
		for(int i = 1; i <= 4; i++)
		{
			if(Input.GetButtonDown("Jump_P" + i) || Input.GetButtonDown("Pause_P" + i))
				Application.LoadLevel("menu");
		}
	}
	
	public void start()
	{
		Application.LoadLevel("menu");
	}
}
