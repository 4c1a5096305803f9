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
    public GameObject KOH;
    public bool Leveling;
    public int scrapCount;
    public int scrapCountLevel2;

    GameController controller;
    float health;
    int level;
    bool dead;

    /// <summary>
    /// Teams are players 1 and 3 against players 2 and 4. It follows playerInt, so it is right
    /// from the moment SpawnPlayer sets it, through the spawn wait before Start.
    /// </summary>
    public int team {
        get { return GameController.controller.teams ? playerInt % 2 : playerInt; }
    }

    // A super can hit the fighter during its spawn wait, before Start.
    void Awake () {
        controller = GameController.controller;
        health = 100;
        level = 1;
    }

    void Start () {
        // Practice keeps player 1's scrap in the controller, where the training counters read it.
        if (controller.Mode == "Practice" && playerInt == 0) {
            scrapCount = controller.scrapCount;
            scrapCountLevel2 = controller.scrapCount2;
        }
        controller.updateHealth(health, playerInt, level, false);
        updateScrap();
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
                updateScrap();
                controller.StartCoroutine(controller.startSuper(gameObject, playerInt, team));
            }
        }
    }

    IEnumerator levelUp () {
        Leveling = true;
        updateScrap();
        yield return new WaitForSeconds(1f);
        Leveling = false;
        // Level 2 has 150 health, the full bar that updateHealth draws for it.
        level = 2;
        health = 150;
        controller.updateHealth(health, playerInt, level, false);
        updateScrap();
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
        // Every hit knocks scrap loose: a piece for every 10 damage, a part piece rounding up.
        controller.spawnScrap(gameObject, damage / 10);
        if (health > 0) {
            return false;
        }
        dead = true;
        controller.deaths[playerInt]++;
        controller.SpawnDeath(gameObject);
        // The scrap held is dropped, and the fighter holds none.
        controller.spawnScrap(gameObject, scrapCount + scrapCountLevel2);
        scrapCount = 0;
        scrapCountLevel2 = 0;
        updateScrap();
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
        } else {
            scrapCountLevel2++;
        }
        updateScrap();
    }

    /// <summary>
    /// The meter shows the counter of the current level. In Practice, player 1's counters are the
    /// controller's at every change, so the training counters show them and a respawn starts
    /// from them.
    /// </summary>
    void updateScrap () {
        controller.updateScrapUI(level == 1 ? scrapCount : scrapCountLevel2, playerInt, level);
        if (controller.Mode == "Practice" && playerInt == 0) {
            controller.scrapCount = scrapCount;
            controller.scrapCount2 = scrapCountLevel2;
        }
    }
}
