/*
 * Caches the shared GameController on Awake so that getScore can print each entry of its score
 * array to the console.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour {

    public GameObject[] playerFields;
    GameController controller;
    void Awake () {
        controller = GameController.controller;
    }
    
    void Update () {
    
    }
    
    void getScore () {
        for (int i = 0; i < controller.score.Length; i++) {
            print (controller.score[i]);

        }
    }
        
    void playerFieldGenerator (int player) {
        
    }
}
