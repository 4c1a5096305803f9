using UnityEngine;

public class levelSelect : MonoBehaviour {
	public int sceneToLoad;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		// Scene indices are zero-based, so both labels add one to show a one-based number to
		// players.
		GUI.Label (new Rect (Screen.width / 2 - 50, Screen.height - 80, 100, 30), "Current Scene: " + (Application.loadedLevel + 1));
		if (GUI.Button (new Rect (Screen.width / 2 - 50, Screen.height - 50, 100, 40), "Load Scene " + (sceneToLoad+1))) {
			Application.LoadLevel (sceneToLoad);
		}
	}
}
