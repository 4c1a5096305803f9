using UnityEngine;
using System.Collections;

/// <summary>
/// Outside a mode whose name starts with "King" it only clears controller.king; the platform array
/// and player slots are then never built here.
/// </summary>
public class KingOfTheHill : MonoBehaviour {
	
	GameController controller;

	public int numPlatforms;
	GameObject[] platform;

	public GameObject[] players;

	float lastTime;

	// Use this for initialization
	void Awake () {

		controller = GameController.controller;
		controller.king = controller.Mode.StartsWith("King");

		if (controller.Mode.StartsWith("King")){
			// numPlatforms must be at least the number of child transforms, or the fill loop runs
			// past the array.
			platform = new GameObject[numPlatforms];
			players = new GameObject[controller.numPlayers];

			//Put all platform elements into an array
			int i = 0;
			foreach (Transform child in this.transform){
				platform[i] = child.gameObject;
				i++;
			}

			// Platform 0 counts as the previous one, so it fades first and the first live platform
			// is some other index.
			StartCoroutine(switchPlatforms(0));
		}
	}

	//Make one of the platforms in the array dissapear, and pick a new one randomly. Destructive
    IEnumerator switchPlatforms(int previous) {

		//Make this happen slowly
		StartCoroutine(PlatformFade(previous));

		//Destroys sphere on players after changing platforms
        foreach (GameObject target in GameObject.FindGameObjectsWithTag("Player")){
            if (target.GetComponent<PlayController>().isActiveAndEnabled){
                target.GetComponent<PlayController>().KOH.SetActive(false);
            }
        }

		//Gets rid of players on previous platform
		for (int i = 0; i < controller.numPlayers; i++){
			players[i] = null;
		}

		//Waits a few seconds before switching
		yield return new WaitForSeconds(3f);
		// This needs at least two platforms, or it never picks a different index. It yields once
		// per attempt, so retries are spread over frames.
		int next = previous;
		while(next == previous){
			next = Random.Range(0, platform.Length);
			yield return null;
		}
		platform[next].SetActive(true);
		platform[next].GetComponent<ParticleSystem>().enableEmission = true;
		platform[next].GetComponent<BoxCollider2D>().enabled = true;

		//Starts particle FX
		foreach (Transform child in platform[next].transform){
			child.GetComponent<ParticleSystem>().enableEmission = true;
		}

		//Reinitiates IEnumerator
		yield return new WaitForSeconds(30);
		StartCoroutine(switchPlatforms(next));
    }

	//Every time a player is detected on the active platform, check to see if the player isn't already registered on the platform
	void OnTriggerEnter2D(Collider2D player){
		
		if (player.gameObject.layer == 9){
            GameObject target = player.transform.root.gameObject;
            int id = target.GetComponent<PlayController>().playerInt;

            //If there's an empty slot in the players array, add them in, else check who isn't already in it.
            for (int i = 0; i < controller.numPlayers; i ++) {

                if (players[i] == null) {
                    target.GetComponent<PlayController>().KOH.SetActive(true);
                    players[i] = target;
                    break;
                } else {
                    GameObject currentPlayer = players[i];
                    int cpID = currentPlayer.GetComponent<PlayController>().playerInt;
                    if (cpID == id) {
                        break;
                    }
                }
            }
      }
	}

	//Get's rid of player if they step off the platform
	void OnTriggerExit2D(Collider2D player){

		if (player.gameObject.layer == 9){
            GameObject target = player.transform.root.gameObject;
			int id = target.GetComponent<PlayController>().playerInt;

			for (int i = 0; i < controller.numPlayers; i ++){
				if (players[i] != null){
                    GameObject currentPlayer = players[i];
                    int cpID = currentPlayer.GetComponent<PlayController>().playerInt;

                    if (cpID == id) {
                        target.GetComponent<PlayController>().KOH.SetActive(false);
                        players[i] = null;
                    }
                }
			}
		}
    }

    // Level 3 mechanic
	// Deliver a total value of points based on how many time players stood within the platform region.
	void Update () {
		// Once a second, each registered occupant gains one king point. scoreIncrease shows that
		// point as +100.
		if (Time.time > lastTime + 1f){
			lastTime = Time.time;
			foreach (GameObject player in players){
				if (player != null){
           			player.GetComponent<PlayController>().KOH.SetActive(true);
					int id = player.GetComponent<PlayController>().playerInt;
        	        controller.kingPoints[id] += 1;
				}
			}
		}
	}

	/// <summary>
	/// Collider and emission stop at once, so scoring ends immediately. The object is hidden only
	/// after 5 s, letting the particles die out.
	/// </summary>
	IEnumerator PlatformFade(int previous){

		platform[previous].GetComponent<ParticleSystem>().enableEmission = false;
		platform[previous].GetComponent<BoxCollider2D>().enabled = false;
		foreach (Transform child in platform[previous].transform){
			child.GetComponent<ParticleSystem>().enableEmission = false;
		}

		yield return new WaitForSeconds(5);

		platform[previous].SetActive(false);
	}
}
