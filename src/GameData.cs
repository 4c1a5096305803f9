/*
 * Serializable holder for a scene index and a player count.
 */
using UnityEngine;

[System.Serializable]
class GameData {
    public int currentScene;
    public int numPlayers;
}
