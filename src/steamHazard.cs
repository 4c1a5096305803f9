/*
 * Counts and destroys each object that enters its trigger. Once 30 have entered, it triggers every
 * pipe animation, waits 0.567 s and makes both pipes damaging. The controller then spawns steam
 * scrap from each pipe, with integer-halved counts (31 gives 15 each). The count then resets and
 * the coroutine starts again.
 */
using UnityEngine;
using System.Collections;

public class steamHazard : MonoBehaviour {
    GameController controller;
    int scrapCount;
    public GameObject[] pipeAnimations;
    public GameObject pipe1, pipe2;
    
    void Start () {
        controller = GameController.controller;
        StartCoroutine(steam());
    }
    
    void OnTriggerEnter2D(Collider2D obj) {
        scrapCount++;
        Destroy (obj.gameObject);
    }
    
    IEnumerator steam(){
        while (scrapCount < 30){
            yield return null;
        }
        foreach (GameObject pipe in pipeAnimations) {
            pipe.GetComponent<Animator>().SetTrigger("activate");
        }
        yield return new WaitForSeconds(.567f);
        pipe1.GetComponent<EnvironmentDamage>().damaging = true;
        pipe2.GetComponent<EnvironmentDamage>().damaging = true;
        controller.spawnScrap (pipe1, scrapCount/2, true);
        controller.spawnScrap (pipe2, scrapCount/2, true);
        scrapCount = 0;
        StartCoroutine(steam());
    }
}
