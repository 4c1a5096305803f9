/*
 * Checks that GameController saves the current scene and player count to gameInfo.dat under the
 * persistent data path, and that Load replaces the values in memory with the saved ones.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class SaveTests
    {
        [Fact]
        public void Job24_SaveWritesSceneAndPlayerCountAndLoadReadsThemBack()
        {
            using var play = new Play();
            // A new game loads scene 0 and 4 players.
            GameController.controller.Load();
            Assert.Equal((0, 4), (GameController.controller.currentScene, GameController.controller.numPlayers));
            GameController.controller.currentScene = 4;
            GameController.controller.numPlayers = 3;
            GameController.controller.Save();
            Assert.True(File.Exists(Application.persistentDataPath + "/gameInfo.dat"));
            // The fields are changed after saving, so Load must restore 4 and 3 from the file.
            GameController.controller.currentScene = 1;
            GameController.controller.numPlayers = 2;
            GameController.controller.Load();
            Assert.Equal((4, 3), (GameController.controller.currentScene, GameController.controller.numPlayers));
        }
    }
}
