using UnityEngine;
using System.Collections;

/// <summary>
/// The fighter script on each character prefab. GameController.SpawnPlayer sets playerNum,
/// playerInt and AI, then enables it once the spawn wait is over.
/// </summary>
public class PlayController : MonoBehaviour {

    public string playerNum;
    public int playerInt;
    public bool AI;
    public bool facingRight;
    public int team;
    public GameObject KOH;
    public bool Leveling;
    public int scrapCount;
    public int scrapCountLevel2;

    GameController controller;
    float health;
    int level;
    bool dead;

    void Start () {
        controller = GameController.controller;
        // Teams are players 1 and 3 against players 2 and 4.
        if (controller.teams) {
            team = playerInt % 2;
        } else {
            team = playerInt;
        }
        health = 100;
        level = 1;
        // Practice keeps player 1's scrap in the controller, where the training counters read it.
        if (controller.Mode == "Practice" && playerInt == 0) {
            scrapCount = controller.scrapCount;
            scrapCountLevel2 = controller.scrapCount2;
        }
        controller.updateHealth(health, playerInt, level, false);
        controller.updateScrapUI(scrapCount, playerInt, level);
    }

    void Update () {
        controller.hudMovement(playerInt, health);
        if (AI) {
            return;
        }
        if (Input.GetButtonDown("Pause_P" + playerNum)) {
            controller.pauseGame(playerNum);
        }
        if (Input.GetButtonDown("Trigger_P" + playerNum)) {
            // Level 1 spends 30 scrap to level up; level 2 spends 25 on the super.
            if (level == 1 && scrapCount >= 30 && !Leveling) {
                scrapCount -= 30;
                StartCoroutine(levelUp());
            } else if (level == 2 && scrapCountLevel2 >= 25 && !controller.superPlaying) {
                scrapCountLevel2 -= 25;
                controller.updateScrapUI(scrapCountLevel2, playerInt, level);
                controller.StartCoroutine(controller.startSuper(gameObject, playerInt, team));
            }
        }
    }

    IEnumerator levelUp () {
        Leveling = true;
        controller.updateScrapUI(scrapCount, playerInt, level);
        yield return new WaitForSeconds(1f);
        Leveling = false;
        level = 2;
        controller.updateHealth(health, playerInt, level, false);
        controller.updateScrapUI(scrapCountLevel2, playerInt, level);
    }

    /// <summary>
    /// Returns true only for the hit that knocks the player out.
    /// </summary>
    public bool doDamage (float damage) {
        if (dead) {
            return false;
        }
        health -= damage;
        if (controller.Mode == "Practice") {
            controller.damage += damage;
        }
        controller.updateHealth(health, playerInt, level, true);
        if (health > 0) {
            return false;
        }
        dead = true;
        controller.deaths[playerInt]++;
        controller.SpawnDeath(gameObject);
        controller.spawnScrap(gameObject, scrapCount + scrapCountLevel2);
        controller.hudMovement(playerInt, health);
        // Lives of -1 are unlimited; otherwise the player is out once deaths pass numLives.
        if (controller.numLives == -1 || controller.deaths[playerInt] <= controller.numLives) {
            controller.StartCoroutine(controller.SpawnPlayer(playerInt, AI));
        } else {
            controller.PlayersAlive--;
        }
        Destroy(gameObject);
        return true;
    }

    public void increaseScrap () {
        if (level == 1) {
            scrapCount++;
            controller.updateScrapUI(scrapCount, playerInt, level);
        } else {
            scrapCountLevel2++;
            controller.updateScrapUI(scrapCountLevel2, playerInt, level);
        }
        if (controller.Mode == "Practice" && playerInt == 0) {
            controller.scrapCount = scrapCount;
            controller.scrapCount2 = scrapCountLevel2;
        }
    }
}
