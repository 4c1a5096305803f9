/*
 * xUnit tests that play whole scenarios through the Play helper. Each test builds a Play in a
 * using declaration and drives menus and fights with scripted commands for Do, one per line
 * (click, press, wait, touch, part), and with Tap, Hold, Hit, KnockOutTwice and StartMatch. It
 * then asserts on scene names, shown objects, HUD images and texts, GameController and GameSetup
 * counters, and the analytics events that UnityAnalytics keeps. The private helpers read HUD
 * images by player and part, count objects by exact name and feed loose scrap to a fighter.
 * Several tests start a second or third Play later in the same method, while the earlier one stays
 * undisposed until the method ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class MatchTests
    {
        /// <summary>
        /// A property rather than a field, so each read fetches GameController.controller as it
        /// stands at that moment.
        /// </summary>
        static GameController Game { get { return GameController.controller; } }
        /// <summary>
        /// HUD images sit under a per-player root: Hud(2, "Health") reads Player2HUD/Health.
        /// </summary>
        static Image Hud(int player, string part) { return Get<Image>("Player" + player + "HUD/" + part); }
        /// <summary>
        /// Counts every live object whose name matches exactly, so "scrap(Clone)" counts
        /// instantiated pieces only.
        /// </summary>
        static int Count(string name) { return Engine.Objects().Count(g => g.name == name); }

        /// <summary>Pieces of scrap on the floor, once collectable, meet the fighter: all, or the first few.</summary>
        static void PickUp(Play play, int fighter, int most = int.MaxValue)
        {
            // The tag filter skips pieces not yet tagged scrapPart. ToList fixes the set before
            // any contact, so pickups made inside the loop cannot change what the loop walks.
            foreach (var scrap in Engine.Objects().Where(g => g.name == "scrap(Clone)" && g.tag == "scrapPart").Take(most).ToList())
                Engine.Contact(scrap, Obj("P" + fighter), true);
            // One short wait lets the contacts take effect before the caller reads the counters.
            play.Do("wait 0.02");
        }

        [Fact]
        public void Job11_CharacterSelectJoinsLocksReleasesAndFollowsTheMode()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click playButton\nclick singleButton");
            // One tap of P1's horizontal axis before select opens the regular panel; two taps,
            // used further down, open the team panel.
            play.Tap("Horizontal_P1", 1);
            play.Do("click select\nwait 0.1");
            Assert.True(Shown("regular") && !Shown("team") && !Shown("practice"));
            // Pause joins a player into its slot, which hides that slot's closed panel.
            play.Do("press Pause_P1\npress Pause_P2");
            Assert.False(Shown("regular/Slot1Panel/Slot1/closedPanel"));
            // One vertical tap moves P1's slot to position 3 and its scrollbar to its end, 1.
            play.Tap("Vertical_P1", 1);
            Assert.Equal(3, Get<characterSelect>("regular/Slot1Panel/Slot1").position);
            Assert.Equal(1f, Get<Scrollbar>("regular/Slot1Panel/Slot1").value);
            var slot2 = Get<characterSelect>("regular/Slot2Panel/Slot2");
            // While P2 holds the axis the slot shows position 2; once the hold is over it has
            // stepped once more, to 3.
            play.Hold("Vertical_P2", 1, () => Assert.Equal(2, slot2.position));
            Assert.Equal(3, slot2.position);
            // Jump locks the choice and turns the slot panel red; B releases it, back to white,
            // and clears selected.
            play.Do("press Jump_P1");
            Assert.Equal(Color.red, Get<Image>("regular/Slot1Panel").color);
            play.Do("press B_P1");
            Assert.Equal(Color.white, Get<Image>("regular/Slot1Panel").color);
            Assert.False(Get<characterSelect>("regular/Slot1Panel/Slot1").selected);
            play.Do("press Jump_P1\npress Jump_P2");
            Assert.True(Shown("readySplash"));
            // P2 lets its choice go, leaving P1 ready, and locks in again.
            play.Do("press B_P2");
            Assert.Equal(1, GameSetup.setup.numPlayers);
            play.Do("press Jump_P2");
            Assert.True(Shown("readySplash"));
            // P1 locked position 3, which holds the character whose prefab is named Charzilla.
            Assert.Equal("Charzilla", GameSetup.setup.Chars[0].prefab.name);
            play.Do("press Pause_P1\nwait 0.1");
            Assert.Equal("LevelSelect", Scene);
            Assert.Equal(2, Game.numPlayers);

            // B steps back one screen at a time: P1's B leaves LevelSelect for character select,
            // then P3's B there returns to the menu.
            play.Do("press B_P1\nwait 0.1\npress B_P3\nwait 0.1");
            Assert.Equal("menu", Scene);
            play.Do("click playButton\nclick singleButton");
            play.Tap("Horizontal_P1", 1, 2);
            play.Do("click select\nwait 0.1\npress Pause_P3\npress Jump_P3");
            Assert.True(Shown("team") && !Shown("regular"));
            // Slot 3's team colour is red halfway to white, (1, 0.5, 0.5); the stub Color == needs
            // every channel to match exactly.
            Assert.Equal(Color.Lerp(Color.red, Color.white, 0.5f), Get<Image>("team/Slot3Panel").color);

            // The practice route needs only P1 to join, lock and start; no second player is
            // pressed in.
            using var practice = new Play();
            practice.ToMenu();
            practice.Do("click playButton\nclick practiceButton\nwait 0.1");
            Assert.True(Shown("practice") && !Shown("regular"));
            practice.Do("press Pause_P1\npress Jump_P1\npress Pause_P1\nwait 0.1");
            Assert.Equal("Practice", Scene);
        }

        [Fact]
        public void Job12_StageSelectLoadsBehindTheLoadingScreenAndStartsOnJump()
        {
            using var play = new Play();
            play.ToLevelSelect();
            Assert.Equal("stage1", Selected);
            // Selected still reads stage1 in the check passed to Hold and reads stage2 after Hold
            // returns.
            play.Hold("Horizontal_P1", 1, () => Assert.Equal("stage1", Selected));
            Assert.Equal("stage2", Selected);
            Assert.Equal(1f, Get<Scrollbar>("bar").value);
            play.Do("press B_P1\nwait 0.1");
            Assert.Equal("CharSelect_menu", Scene);

            // Back on character select, P1 joins, locks and starts again before clicking stage2.
            play.Do("press Pause_P1\npress Jump_P1\npress Pause_P1\nwait 0.1\nclick stage2");
            // Clicking the stage shows the loading image and cog, with a tip picture taken from
            // loadTips, and keeps the loaded text hidden until loading ends.
            Assert.True(Shown("loadingImage") && Shown("loadingCog") && !Shown("loadedText"));
            Assert.Contains(Get<Image>("toLoad").sprite, Get<loadTips>("loadTips").tipImages);
            play.Do("wait 2.1");
            Assert.NotNull(Get<Image>("toLoad").sprite);
            // Jump before the loaded text shows does nothing: the scene stays LevelSelect, and
            // only a Jump after the text loads the stage.
            play.Do("press Jump_P1");
            Assert.Equal("LevelSelect", Scene);
            play.Do("wait 1");
            Assert.True(Shown("loadedText"));
            play.Do("press Jump_P1");
            Assert.Equal("converyerBelt", Scene);
            Assert.True(AudioManager.instance.conveyerMusic.isPlaying && !AudioManager.instance.menuMusic.isPlaying);

            using var debug = new Play();
            debug.ToLevelSelect();
            // The quoted label is one token. The IMGUI GUI.Button answers true for the button
            // whose text equals the clicked label, and this debug button goes straight to
            // Factory_final.
            debug.Do("click \"Load Scene 5\"");
            Assert.Equal("Factory_final", Scene);
        }

        [Fact]
        public void Job13_MatchStartsWithTheChosenHudFightersAndAnalytics()
        {
            // Each case gives the mode, bots and humans to set up, the HUD canvas and anchor that
            // must show, and which fighters, in order, are AI. A lone human in mode 0 still faces
            // one AI, and mode 2 fills four fighters with AI after the humans.
            var cases = new[]
            {
                (mode: 0, bots: 0, humans: 1, canvas: "canvas2P", pos: "hudPos2", ai: new[] { false, true }),
                (mode: 0, bots: 1, humans: 1, canvas: "canvas3P", pos: "hudPos3", ai: new[] { false, true, true }),
                (mode: 0, bots: 2, humans: 2, canvas: "canvas4P", pos: "hudPos4", ai: new[] { false, false, true, true }),
                (mode: 1, bots: 0, humans: 2, canvas: "canvas2P", pos: "hudPos2", ai: new[] { false, false }),
                (mode: 2, bots: 0, humans: 1, canvas: "canvasTeam", pos: "teamPos", ai: new[] { false, true, true, true }),
            };
            foreach (var c in cases)
            {
                using var play = new Play();
                play.StartMatch(humans: c.humans, mode: c.mode, bots: c.bots);
                Assert.Equal("Factory_final", Scene);
                Assert.True(Shown(c.canvas) && Shown(c.pos));
                // Fighter(i) is 1-based, so Range(1, n) walks P1 to Pn in the order of the ai
                // flags.
                Assert.Equal(c.ai, Enumerable.Range(1, c.ai.Length).Select(i => Fighter(i).AI));
                Assert.All(Enumerable.Range(1, c.ai.Length), i => Assert.True(Fighter(i).enabled));
                // Every fighter, human or AI, carries the Player tag, so the tag count equals the
                // case's fighter count.
                Assert.Equal(c.ai.Length, GameObject.FindGameObjectsWithTag("Player").Length);
                // Team mode alternates teams, so P1 and P3 share team 0 against P2 and P4.
                if (c.mode == 2) Assert.Equal(new[] { 0, 1, 0, 1 }, Enumerable.Range(1, 4).Select(i => Fighter(i).team));
                var events = UnityAnalytics.Events.Select(e => e.Key).ToList();
                // The first three events keep this order in every case, and one charSelect is sent
                // for each human.
                Assert.Equal(new[] { "levelSelect", "gameModeChosen", "preGameVS" }, events.Take(3));
                Assert.Equal(c.humans, events.Count(e => e == "charSelect"));
            }

            using var king = new Play();
            king.StartMatch("multiButton");
            var hill = UnityAnalytics.Events.Single(e => e.Key == "preGameKOH").Value;
            // The King start sends preGameKOH with Mode Single, Time 1, one human and two players
            // in all.
            Assert.Equal(("Single", 1, 1, 2), (hill["Mode"], hill["Time"], hill["Human Players"], hill["Number Players"]));
        }

        [Fact]
        public void Job14_HitsKnockOutRespawnWhileLivesLastAndCreditTheAttacker()
        {
            using var play = new Play();
            play.StartMatch(lives: 1);
            // The name is taken while P2 is alive, because the death effect counted later is named
            // after it, less (Clone).
            string victim = Obj("P2").name;
            play.Hit(1, 2);
            // One hit leaves the Health image at 0.875, that is 0.5 + 75/200, and swaps the
            // profile to a Hit sprite, which the 0.6 s wait sees replaced.
            Assert.Equal(0.875f, Hud(2, "Health").fillAmount, 3);
            Assert.StartsWith("Hit/Char", Hud(2, "Profile").sprite.name);
            play.Do("wait 0.6");
            Assert.StartsWith("Sprites/Char", Hud(2, "Profile").sprite.name);
            Assert.True(Hud(2, "Health2").fillAmount < 1);
            play.Hit(1, 2, 2);
            play.Do("wait 0.02");
            Assert.True(Shown("Player2HUD/leftSmoke") && Shown("Player2HUD/grind"));
            Assert.Equal(Color.red, Hud(2, "Holder").color);
            // Three hits so far: score and damage dealt are both 75, 25 a hit, and there is no
            // knockout yet.
            Assert.Equal((75f, 75f, 0f), (Game.score[0], Game.damageDealt[0], Game.KO[0]));

            // The fourth hit brings damage to 100 and knocks P2 out, crediting P1 with the KO and
            // P2 with a death.
            play.Hit(1, 2);
            play.Do("wait 0.02");
            Assert.Equal((1f, 1f, 100f), (Game.KO[0], Game.deaths[1], Game.damageDealt[0]));
            Assert.Equal("1", Text("Player2HUD/Lives"));
            Assert.Equal(1, Count(victim.Replace("(Clone)", "") + "Death(Clone)"));
            Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Player"), p => p.GetComponent<PlayController>().playerInt == 1);
            // After the 3.5 s respawn wait, P2 is back, enabled and at full health.
            play.Do("wait 3.5");
            Assert.True(Fighter(2).enabled);
            Assert.Equal(1f, Hud(2, "Health").fillAmount, 3);

            // Each further knockout lowers the lives text from 1 to 0; the one after that empties
            // it and leaves P2 out for good.
            play.Hit(1, 2, 4);
            play.Do("wait 0.02");
            Assert.Equal("0", Text("Player2HUD/Lives"));
            Assert.Equal(2, Game.PlayersAlive);
            play.Do("wait 3.5");
            play.Hit(1, 2, 4);
            play.Do("wait 0.02");
            Assert.Equal(1, Game.PlayersAlive);
            Assert.Equal("", Text("Player2HUD/Lives"));
            play.Do("wait 3.5");
            Assert.Single(GameObject.FindGameObjectsWithTag("Player"));

            using var unlimited = new Play();
            // Nine lives means no limit: the lives backdrop is hidden and the counter is empty.
            unlimited.StartMatch(lives: 9);
            Assert.False(Shown("Player1HUD/livesBG"));
            Assert.Equal("", Text("Player1HUD/Lives"));
        }

        [Fact]
        public void Job15_HitsKnockScrapLooseWhichIsPickedUpFillsTheMeterAndLevelsUp()
        {
            using var play = new Play();
            play.StartMatch(lives: 9);
            play.Hit(1, 2);
            play.Do("wait 0.02");
            // 25 damage knocks three pieces loose, and the hit shows its score.
            Assert.Equal(3, Count("scrap(Clone)"));
            Assert.Equal("+250", Get<Text>("Player1HUD/hudScore(Clone)").text);
            play.Do("wait 2.1");
            PickUp(play, 1);
            Assert.Equal(3, Fighter(1).scrapCount);
            // The meter reads count/60: three pieces give 0.05, too few for the sparkle.
            Assert.Equal(3 / 60f, Hud(1, "ScrapMeter").fillAmount, 3);
            Assert.False(Hud(1, "sparkle").enabled);
            play.Do("wait 1.1");
            Assert.Equal(0, Count("scrap(Clone)"));

            // Two knockouts and three more hits put down enough scrap to reach 33, past what a
            // level-up spends.
            play.KnockOutTwice(1, 2);
            play.Hit(1, 2, 3);
            play.Do("wait 2.1");
            PickUp(play, 1);
            Assert.Equal(33, Fighter(1).scrapCount);
            Assert.True(Hud(1, "sparkle").enabled && Hud(1, "Trigger").enabled);
            // Trigger starts the level-up and spends 30 pieces, 33 down to 3. After 1.1 s the
            // fighter shows the level-2 profile, full health and an empty meter.
            play.Do("press Trigger_P1");
            Assert.True(Fighter(1).Leveling);
            Assert.Equal(3, Fighter(1).scrapCount);
            play.Do("wait 1.1");
            Assert.False(Fighter(1).Leveling);
            Assert.True(Hud(1, "ProfileL2").enabled && !Hud(1, "Profile").enabled);
            Assert.Equal((1f, 0f), (Hud(1, "Health").fillAmount, Hud(1, "ScrapMeter").fillAmount));
            play.Hit(2, 1);
            // At level 2 a 25-damage hit reads 0.5 + 125/300, a different scale from the 0.5 +
            // 75/200 seen at level 1.
            Assert.Equal(0.5f + 125 / 300f, Hud(1, "Health").fillAmount, 3);
        }

        [Fact]
        public void Job21_PracticeCountersFollowThePickUpsTheSpendAndTheDropAtAKnockOut()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click playButton\nclick practiceButton\nwait 0.1\npress Pause_P1\npress Jump_P1\npress Pause_P1\nwait 3.2");
            // Practice starts P1 with 10 pieces, shown both in the ScrapL1 text and as 10/60 on
            // the meter.
            Assert.Equal("10", Text("ScrapL1"));
            Assert.Equal(10 / 60f, Hud(1, "ScrapMeter").fillAmount, 3);
            play.Hit(1, 2);
            play.Do("wait 2.1");
            Assert.Equal("25", Text("Damage"));
            PickUp(play, 1);
            Assert.Equal("13", Text("ScrapL1"));

            // A KO drops the 13 held with the 12 knocked loose; the respawn holds none.
            play.Do("wait 1.1");
            play.Hit(2, 1, 4);
            play.Do("wait 0.02");
            Assert.Equal(25, Count("scrap(Clone)"));
            Assert.Equal(("0", 0f), (Text("ScrapL1"), Hud(1, "ScrapMeter").fillAmount));
            play.Do("wait 3.5");
            Assert.Equal(0, Fighter(1).scrapCount);
            play.Hit(1, 2, 2);
            play.Do("wait 2.1");
            PickUp(play, 1);
            // 31 is the 25 pieces dropped at the knockout plus three from each of the two new
            // hits.
            Assert.Equal("31", Text("ScrapL1"));
            play.Do("press Trigger_P1\nwait 1.1");
            // Trigger spends 30 of the 31, leaving 1, and the level-2 counter starts at 0.
            Assert.Equal(("1", "0"), (Text("ScrapL1"), Text("ScrapL2")));
        }

        [Fact]
        public void Job16_ThirtyPiecesFireTheSteamPipesWhichDamageAndBlowScrapOut()
        {
            using var play = new Play();
            play.StartMatch(lives: 9);
            play.KnockOutTwice(1, 2);
            play.Hit(1, 2, 2);
            play.Do("wait 2.1");
            // Two knockouts and two hits leave 30 pieces on the floor, enough to feed the steam
            // hazard.
            Assert.Equal(30, Count("scrap(Clone)"));
            // Twenty-nine pieces into the hazard are not enough: a second later, pipe1 still has
            // no trigger.
            for (int i = 0; i < 29; i++) play.Do("touch steamHazard scrap(Clone)\nwait 0.02");
            play.Do("wait 1");
            Assert.Empty(Get<Animator>("pipe1").triggers);
            // The thirtieth piece sends exactly one activate trigger.
            play.Do("touch steamHazard scrap(Clone)\nwait 0.1");
            Assert.Equal("activate", Get<Animator>("pipe1").triggers.Single());
            play.Do("wait 0.5");
            Assert.True(Get<EnvironmentDamage>("pipe2").damaging);
            // Every piece on the floor then has steam set.
            Assert.Equal(30, Engine.Objects().Count(g => g.name == "scrap(Clone)" && g.GetComponent<scrapScript>().steam));
            // Waits one more frame only if pipe1's collider is not yet on, so the touch below
            // meets an active hazard.
            if (!Get<Collider2D>("pipe1").enabled) play.Do("wait 0.02");
            play.Do("touch pipe1 P1\nwait 0.02");
            // Set against the 0.5 + 75/200 after a 25-damage hit, 0.5 + 99.5/200 is half a point
            // of damage.
            Assert.Equal(0.5f + 99.5f / 200, Hud(1, "Health").fillAmount, 3);
            PickUp(play, 1);
            // Steam does not stop pickups: all 30 pieces still go to P1.
            Assert.Equal(30, Fighter(1).scrapCount);
        }

        [Fact]
        public void Job17And23_SuperZoomsPlaysTheCutsceneHitsOtherTeamsAndTheMusicResumes()
        {
            using var play = new Play();
            play.StartMatch(mode: 2, lives: 9);
            // The knockouts and hits spill scrap for two PickUp rounds, the first capped at 30 for
            // the level-up.
            play.KnockOutTwice(1, 2, 4);
            play.Hit(1, 2, 4);
            play.Do("wait 3.5");
            PickUp(play, 1, 30);
            // The first Trigger levels up; the second, after more scrap, starts the super.
            play.Do("press Trigger_P1\nwait 1.1");
            PickUp(play, 1);
            var audio = AudioManager.instance;
            Assert.True(audio.factoryMusic.isPlaying);
            var camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
            play.Do("press Trigger_P1\nwait 0.1");
            Assert.True(Game.superPlaying);
            // A tenth of a second in, the camera is still below size 10; a second later it has
            // settled at 10.
            Assert.True(camera.orthographicSize < 10);
            play.Do("wait 1");
            Assert.Equal(10f, camera.orthographicSize);
            Assert.True(Shown("super") && !Get<Canvas>("canvasTeam").enabled && !Get<Light>("light3").enabled);
            Assert.True(((MovieTexture)Get<Renderer>("super").material.mainTexture).isPlaying);
            Assert.False(audio.factoryMusic.isPlaying);
            Assert.Equal("superSound2", audio.efxSource.clip.name);
            // P4 is knocked out in the cutscene; the super still hits it in its spawn wait.
            play.Hit(1, 4, 4);
            // The score is read before the super lands so that the gain it adds can be checked on
            // its own.
            float score = Game.score[0];
            play.Do("press Trigger_P1\nwait 3");
            Assert.False(Game.superPlaying);
            Assert.True(!Shown("super") && Get<Canvas>("canvasTeam").enabled && Get<Light>("light3").enabled);
            Assert.True(audio.factoryMusic.isPlaying);
            Assert.Equal(1f, Hud(1, "Health").fillAmount, 3);
            // P2 and P4, the other team, drop to 0.55 while teammate P3 stays full, and P1 gains
            // 180 score.
            Assert.Equal(new[] { 0.55f, 1f, 0.55f }, new[] { 2, 3, 4 }.Select(i => (float)System.Math.Round(Hud(i, "Health").fillAmount, 3)));
            Assert.Equal(score + 180, Game.score[0]);
            Assert.True(Shown("afterSuper2"));
        }

        [Fact]
        public void Job18_PauseMenuResumesRestartsShowsMoveListsAndQuits()
        {
            using var play = new Play();
            play.StartMatch(humans: 2, mode: 1);
            // P2 pauses. Submit later clicks contButton because EventSystem.Process clicks the
            // selected button on Submit.
            play.Do("press Pause_P2");
            Assert.True(Shown("PauseCanvas"));
            Assert.Equal((0f, true, "contButton"), (Time.timeScale, AudioListener.pause, Selected));
            string clock = Text("timerText");
            // P1's pause press does not close P2's pause, and the clock text is unchanged after a
            // second at time scale 0.
            play.Do("press Pause_P1\nwait 1");
            Assert.Equal(clock, Text("timerText"));
            Assert.True(Shown("PauseCanvas"));
            play.Do("press Submit");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Shown("PauseCanvas"));

            play.Do("press Pause_P1\nclick commandList");
            Assert.True(Shown("CommandListCanvas") && !Shown("PauseCanvas"));
            play.Do("click moveList3");
            Assert.True(Shown("moves3") && !Shown("moveList1") && Shown("moveList3"));
            // B backs out one level at a time: from a move panel to the list, then to the pause
            // canvas with commandList selected again.
            play.Do("press B_P1");
            Assert.True(!Shown("moves3") && Shown("moveList1"));
            play.Do("press B_P1");
            Assert.True(Shown("PauseCanvas") && !Shown("CommandListCanvas"));
            Assert.Equal("commandList", Selected);

            // Restart reloads the stage with both fighters after 3.1 s, and time runs again.
            play.Do("click restButton\nwait 3.1");
            Assert.Equal("Factory_final", Scene);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);
            // Quit goes to the menu, undoes the pause and clears P1's chosen prefab.
            play.Do("press Pause_P1\nclick quitButton");
            Assert.Equal("menu", Scene);
            Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
            Assert.Null(GameSetup.setup.Chars[0].prefab);
        }

        [Fact]
        public void Job19_MatchClockCountsDownHurriesAndEndsByTimeLastPlayerOrOneTeam()
        {
            using var play = new Play();
            play.StartMatch();
            Assert.Equal("0:59", Text("timerText"));
            Assert.Equal("GO!", Get<Text>("startCountdown").text);
            // After 49.5 more seconds the clock is under ten, which shows the hurry text and turns
            // light1 red.
            play.Do("wait 49.5");
            Assert.Equal("0:09", Text("timerText"));
            Assert.True(Get<Text>("nearlyOver").enabled);
            Assert.Equal((Color.red, 4f), (Get<Light>("light1").color, Get<Light>("light1").intensity));
            Assert.Equal(1f, Get<Light>("light3").intensity);
            play.Do("wait 9.5");
            // At 0:00 no Player-tagged fighter is left; the doors follow about a second later and
            // the results 3 s after that.
            Assert.Equal("0:00", Text("timerText"));
            Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
            play.Do("wait 1.1");
            Assert.True(Shown("doors"));
            play.Do("wait 3");
            Assert.Equal("ScoreScreen", Scene);

            using var last = new Play();
            last.StartMatch();
            // With two fighters, knocking P2 out twice ends the match once 0.6 s have passed.
            last.KnockOutTwice(1, 2);
            last.Do("wait 0.6");
            Assert.Equal("ScoreScreen", Scene);

            using var teams = new Play();
            teams.StartMatch(mode: 2);
            // Knocking out P2 and P4 twice each leaves only team 0, which ends the match at once:
            // gameOver shows, afterSuper2 shows and the timer sound stops.
            teams.KnockOutTwice(1, 2, 4);
            Assert.True(Get<Text>("gameOver").enabled);
            Assert.True(Shown("afterSuper2"));
            Assert.False(Get<AudioSource>("Timer").isPlaying);
            teams.Do("wait 1");
            Assert.Equal("ScoreScreen", Scene);

            // P3 goes out while P4 respawns: one fighter of each team is left, and the match goes on.
            using var respawn = new Play();
            respawn.StartMatch(mode: 2);
            respawn.KnockOutTwice(1, 2);
            respawn.Hit(1, 3, 4);
            respawn.Do("wait 3.5");
            respawn.Hit(1, 4, 4);
            respawn.Do("wait 1");
            respawn.Hit(1, 3, 4);
            respawn.Do("wait 3.5");
            Assert.Equal(2, Game.PlayersAlive);
            Assert.False(Get<Text>("gameOver").enabled);
            Assert.Equal("Factory_final", Scene);
        }

        [Fact]
        public void Job20_KingOfTheHillPlatformScoresItsOccupantsAndMovesEvery30Seconds()
        {
            using var play = new Play();
            play.StartMatch("multiButton");
            Assert.True(Game.king);
            // Exactly one platform has its collider on at the start, and it is never platform1.
            var live = Engine.Objects().Where(g => g.name.StartsWith("platform") && g.GetComponent<BoxCollider2D>().enabled).ToList();
            Assert.Single(live);
            string platform = live[0].name;
            Assert.NotEqual("platform1", platform);
            // Standing on the platform scores about a point a second, 2 to 3 after 3 s, with a
            // +100 pop on the HUD.
            play.Do($"touch {platform} P1\nwait 3");
            Assert.True(Shown("P1/KOH"));
            Assert.InRange(Game.kingPoints[0], 2, 3);
            Assert.Equal("+100", Get<Text>("Player1HUD/hudScore(Clone)").text);
            // Leaving the platform with part removes the KOH marker from P1.
            play.Do($"part {platform} P1\nwait 2");
            Assert.False(Shown("P1/KOH"));
            float points = Game.kingPoints[0];
            // 26 more seconds on it add 24 to 26 points; by then the platform's 30 s are up and
            // its collider is off.
            play.Do($"touch {platform} P1\nwait 26");
            Assert.False(Shown("P1/KOH"));
            Assert.False(live[0].GetComponent<BoxCollider2D>().enabled);
            Assert.InRange(Game.kingPoints[0], points + 24, points + 26);

            // The faded platform scores nothing in the gap before the next one comes.
            points = Game.kingPoints[0];
            play.Do($"touch {platform} P1\nwait 1.5");
            Assert.Equal(points, Game.kingPoints[0]);
            play.Do("wait 3.2");
            // 3.2 s later the old platform is hidden and exactly one other platform is live.
            Assert.False(Shown(platform));
            Assert.Single(Engine.Objects(), g => g.name.StartsWith("platform") && g.GetComponent<BoxCollider2D>().enabled);
        }

        [Fact]
        public void Job22_ResultsRankPlayersBreakTiesShowTheTeamAndLeadOn()
        {
            // A King match first: the VS match after it is scored as VS.
            using var play = new Play();
            play.StartMatch("multiButton");
            play.KnockOutTwice(1, 2);
            // Results for the King match, then back through the menu to a VS match on the first
            // stage.
            play.Do("wait 0.6\npress Jump_P1\nclick menuButton\nclick playButton\nclick singleButton\nclick select\nwait 0.1");
            play.ToStage(1);
            play.Hit(1, 2, 4);
            play.Do("wait 3.5");
            play.Hit(2, 1, 1);
            play.Hit(1, 2, 4);
            play.Do("wait 4.1");
            Assert.Equal("ScoreScreen", Scene);
            Assert.Equal(("1st", "2nd"), (Text("playerPlace1"), Text("playerPlace2")));
            // Player 2's 250 for its hit, less 150 for each of two deaths, stops at 0.
            Assert.Equal(((2 * 500 + 200 * 10).ToString(), "0"), (Text("playerScore1"), Text("playerScore2")));
            Assert.Equal(("2", "2"), (Text("playerKillCount1"), Text("playerDeathCount2")));
            // Only the winner's sparkle is on.
            Assert.True(Get<Image>("sparkleEffect1").enabled && !Get<Image>("sparkleEffect2").enabled);
            // One gameOver event a player, for each of the two matches.
            Assert.Equal(4, UnityAnalytics.Events.Count(e => e.Key == "gameOver"));
            Assert.True(AudioManager.instance.menuMusic.isPlaying && !AudioManager.instance.factoryMusic.isPlaying);
            // One rematch click is not enough; after P2's Jump, the click restarts the stage.
            play.Do("click rematchButton");
            Assert.Equal("ScoreScreen", Scene);
            play.Do("press Jump_P2\nclick rematchButton\nwait 3.1");
            Assert.Equal("Factory_final", Scene);
            // 63 s with no hits runs the match out on time: both score 0, and the tie is still
            // split into 1st and 2nd.
            play.Do("wait 63");
            Assert.Equal("ScoreScreen", Scene);
            Assert.Equal(("0", "0", "1st", "2nd"), (Text("playerScore1"), Text("playerScore2"), Text("playerPlace1"), Text("playerPlace2")));
            play.Do("press Jump_P1\nclick levelButton");
            Assert.Equal("LevelSelect", Scene);

            using var teams = new Play();
            teams.StartMatch(mode: 2);
            // P2 knocks out P1 and P3 twice each; the expected team 2 total counts 500 for each
            // knockout and 10 for each point of damage.
            teams.KnockOutTwice(2, 1, 3);
            teams.Do("wait 1");
            Assert.True(Shown("teamResultsCanvas") && !Shown("resultsCanvas"));
            Assert.Equal(("Defeat", "Victory!"), (Text("teamPlace1"), Text("teamPlace2")));
            Assert.Equal((4 * 500 + 400 * 10).ToString(), Text("teamScore2"));
            teams.Do("press Jump_P1\nclick characterButton");
            Assert.Equal("CharSelect_menu", Scene);

            using var menu = new Play();
            // With lives 0, two knockouts end the match, and going from the results to the menu
            // leaves time running.
            menu.StartMatch(lives: 0);
            menu.KnockOutTwice(1, 2);
            menu.Do("wait 0.6\npress Jump_P1\nclick menuButton");
            Assert.Equal("menu", Scene);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void Job25_StageEffectsDoorsSpinningPartsLightningParticlesAndLayers()
        {
            using var play = new Play();
            play.StartMatch();
            Assert.Equal(("Background", "Midground", "Foreground"), (Get<Renderer>("background").sortingLayerName, Get<Renderer>("machines").sortingLayerName, Get<Renderer>("foreground").sortingLayerName));
            Assert.Equal(2, Get<Renderer>("foreground").sortingOrder);
            // The lightning material's start seed lies in 0 to 500, and the sparks sit within
            // ±0.25 by ±0.5 of their machine.
            Assert.InRange((float)Get<Renderer>("lightning").material.values["_StartSeed"], 0, 500);
            var sparks = Obj("machines/sparks").transform.localPosition;
            Assert.True(sparks.x >= -0.25f && sparks.x <= 0.25f && sparks.y >= -0.5f && sparks.y <= 0.5f);
            float angle = Obj("cog").transform.eulerAngles.z;
            play.Do("wait 1");
            // The cog turns 500 degrees in one second, checked to the nearest whole degree.
            Assert.Equal(500, Obj("cog").transform.eulerAngles.z - angle, 0);
            play.Do("wait 21");
            // 22 s in, the left door has slid past x = -14.4.
            Assert.True(Obj("door/doorLeft").transform.position.x < -14.4f);
        }
    }
}
