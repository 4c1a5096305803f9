using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>One game started through the host, driven by the commands a player types.</summary>
    public class Play : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "arena-test-" + Guid.NewGuid().ToString("N"));
        public readonly Runner Host = new Runner();

        public Play()
        {
            // A game that the same test played before this one printed no exception either.
            Assert.Empty(Engine.Errors);
            Directory.CreateDirectory(dir);
            Host.Start(dir);
        }

        public void Dispose()
        {
            var printed = Engine.Errors.ToList();
            Engine.Errors.Clear();
            Directory.Delete(dir, true);
            Assert.Empty(printed);
        }

        public void Do(string commands) { Host.Do(commands); }

        /// <summary>A stick pushed for a moment and let go.</summary>
        public void Tap(string axis, int value, int times = 1)
        {
            for (int i = 0; i < times; i++) Do($"axis {axis} {value}\nwait 0.1\naxis {axis} 0\nwait 0.3");
        }

        /// <summary>A stick held for a second, checked every tenth of it, then let go.</summary>
        public void Hold(string axis, int value, Action whileHeld)
        {
            Do($"axis {axis} {value}");
            for (int i = 0; i < 10; i++) { Do("wait 0.1"); whileHeld(); }
            Do($"axis {axis} 0\nwait 0.3");
        }

        public static string Scene { get { return Application.loadedLevelName; } }
        public static GameObject Obj(string name) { return Runner.Find(name); }
        public static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
        public static string Text(string name) { return Get<Text>(name).text; }
        public static bool Shown(string path)
        {
            try { return Runner.Find(path) != null; }
            catch (ArgumentException) { return false; }
        }
        public static string Selected { get { return UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name; } }
        public static PlayController Fighter(int number) { return Get<PlayController>("P" + number); }

        public void ToMenu() { Do("wait 5\npress Jump_P1"); }

        /// <summary>A VS match with the default settings, player 1 ready, at stage select.</summary>
        public void ToLevelSelect()
        {
            ToMenu();
            Do("click playButton\nclick singleButton\nclick select\nwait 0.1\npress Pause_P1\npress Jump_P1\npress Pause_P1\nwait 0.1");
        }

        /// <summary>
        /// From the title to a match: the mode button, the settings as steps right on each list
        /// (mode, lives, time, bots), the humans joining and locking in, then the first stage,
        /// until every fighter is playing.
        /// </summary>
        public void StartMatch(string modeButton = "singleButton", int humans = 1, int mode = 0, int lives = 0, int time = 0, int bots = 0, int stage = 1)
        {
            ToMenu();
            Do("click playButton\nclick " + modeButton);
            int[] steps = { mode, lives, time, bots };
            for (int list = 0; list < steps.Length; list++)
            {
                Tap("Horizontal_P1", 1, steps[list]);
                if (list < steps.Length - 1) Tap("Vertical_P1", -1);
            }
            Do("click select\nwait 0.1");
            ToStage(humans, stage);
        }

        public void ToStage(int humans, int stage = 1)
        {
            for (int i = 1; i <= humans; i++) Do("press Pause_P" + i);
            for (int i = 1; i <= humans; i++) Do("press Jump_P" + i);
            Do("press Pause_P1\nwait 0.1\nclick stage" + stage + "\nwait 3.1\npress Jump_P1\nwait 3.1");
        }

        /// <summary>
        /// With one life each, the attacker knocks every target out twice, waiting out each
        /// respawn, which puts the targets out of the match.
        /// </summary>
        public void KnockOutTwice(int attacker, params int[] targets)
        {
            for (int round = 0; round < 2; round++)
            {
                foreach (int target in targets) Hit(attacker, target, 4);
                Do("wait 3.5");
            }
        }

        /// <summary>The fighter's hitbox meets another fighter, as many times as asked.</summary>
        public void Hit(int attacker, int target, int times = 1)
        {
            for (int i = 0; i < times; i++) Do($"touch P{attacker}/hitbox P{target}");
        }
    }
}
