/*
 * Drives the menus the way a player would, using Play's typed commands (waits, button presses,
 * stick taps and clicks), and checks the scene, the selected control, the visible objects, the
 * labels and the shared GameController and AudioManager state after each step. Each test starts a
 * fresh game with Play, and disposing it fails the test if the game printed any error. Where a
 * second game is needed, a second Play is opened inside the same test. Most tests begin with
 * ToMenu, which waits out the title and presses Jump.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void Job01_TitleLocksInputUntilTheDoorSoundThenOpensTheMenu()
        {
            using var play = new Play();
            var efx = AudioManager.instance.efxSource;
            // The title ignores input before the door sound, so Jump and Pause pressed at 4.5 s
            // change neither the scene nor the effect source.
            play.Do("wait 4.5\npress Jump_P1\npress Pause_P2\nwait 0.1");
            Assert.Equal("Title_screen", Scene);
            Assert.False(efx.isPlaying);
            // By 4.8 s the door sound has started, and from then on a Pause from the third player
            // alone opens the menu.
            play.Do("wait 0.2");
            Assert.Equal("sfxTitleDoor", efx.clip.name);
            Assert.True(efx.isPlaying);
            play.Do("press Pause_P3");
            Assert.Equal("menu", Scene);

            // A second game checks that clicking start after five seconds also reaches the menu;
            // its constructor asserts that the first game has printed no error so far.
            using var clicked = new Play();
            clicked.Do("wait 5\nclick start");
            Assert.Equal("menu", Scene);
        }

        [Fact]
        public void Job02_MainMenuCogMovesAndEachEntryOpensItsCanvasOrQuits()
        {
            using var play = new Play();
            play.ToMenu();
            // The main menu opens with Play selected; one step down moves to Options, and a second
            // step down stays on Options.
            Assert.Equal("playButton", Selected);
            play.Tap("Vertical_P1", 1);
            Assert.Equal("optionsButton", Selected);
            play.Tap("Vertical_P1", 1);
            Assert.Equal("optionsButton", Selected);
            play.Do("press Submit");
            Assert.True(Shown("OptionsMenuCanvas"));
            Assert.False(Shown("MainMenuCanvas"));
            // B from the second player also closes Options, so going back is not limited to player
            // 1.
            play.Do("press B_P2");
            Assert.True(Shown("MainMenuCanvas"));

            // A step right from Options selects Play, and two more steps to the right reach Quit.
            play.Tap("Horizontal_P1", 1);
            Assert.Equal("playButton", Selected);
            play.Do("press Submit");
            Assert.True(Shown("GameModeCanvas"));
            play.Do("press B_P1");
            Assert.True(Shown("MainMenuCanvas"));

            play.Tap("Horizontal_P1", 1, 2);
            Assert.Equal("quitButton", Selected);
            // Play.Do drops the host's result, so Host.Do is called directly here; it must return
            // false once Quit is submitted.
            Assert.False(play.Host.Do("press Submit"));
        }

        [Fact]
        public void Job03_OptionsEntriesOpenTheirWindowsAndBComesBack()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click optionsButton");
            // The options list stops at both ends: from Graphics, three steps up go to Audio, then
            // Credits, then stay on Credits; five steps down go to Audio, Graphics, Controls and
            // Tracking, then stay on Tracking.
            Assert.Equal("graphicsButton", Selected);
            play.Tap("Vertical_P1", -1, 3);
            Assert.Equal("creditsButton", Selected);
            play.Tap("Vertical_P1", 1, 5);
            Assert.Equal("trackingButton", Selected);

            // Each window opens from the stick and Submit, and gets Start before its first Update.
            foreach (var (entry, window) in new[] { ("trackingButton", "Tracking_menu"), ("controlsButton", "Controller"), ("graphicsButton", "Graphics_menu"), ("audioButton", "Sound_menu") })
            {
                Assert.Equal(entry, Selected);
                play.Do("press Submit");
                Assert.True(Shown(window));
                // While a window is open the Options component is disabled, and it is enabled
                // again after B.
                Assert.False(Get<Options>("Options").enabled);
                play.Do("wait 1.1\npress B_P1\nwait 0.1");
                Assert.False(Shown(window));
                Assert.True(Get<Options>("Options").enabled);
                Assert.True(Shown("creditsButton"));
                // One step up reaches the next entry of the pairs, and after Audio it reaches
                // Credits, which the Submit below opens.
                play.Tap("Vertical_P1", -1);
            }
            play.Do("press Submit");
            Assert.Equal("Credits", Scene);
        }

        [Fact]
        public void Job04_TrackingToggleSetsTheControllerAndTheAnalyticsFollowIt()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click optionsButton");
            // Two steps down from Graphics select Tracking.
            play.Tap("Vertical_P1", 1, 2);
            play.Do("press Submit");
            Assert.Equal("On", Text("trackingSet"));
            // The first Submit opens the window showing On; the second flips it to Off and clears
            // the controller's tracking flag.
            play.Do("press Submit");
            Assert.Equal("Off", Text("trackingSet"));
            Assert.False(GameController.controller.tracking);
            // When the window is reopened, the toggle is still off.
            play.Do("press B_P1\nwait 0.1\npress Submit");
            Assert.False(Get<Toggle>("trackingMode").isOn);
            // Backs out to the main menu and plays a default VS match through character select to
            // the first stage; with tracking off, no analytics events are recorded.
            play.Do("press B_P1\nwait 0.1\npress B_P1\nwait 0.3");
            play.Do("click playButton\nclick singleButton\nclick select\nwait 0.1");
            play.ToStage(1);
            Assert.Empty(UnityAnalytics.Events);
        }

        [Fact]
        public void Job05_ControlsSwitchBetweenControllerAndKeyboard()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click optionsButton\nclick controlsButton\nwait 0.1");
            Assert.Equal("Controller", Text("label"));
            Assert.True(Shown("controllerScheme"));
            // A step right switches to Keyboard and changes which scheme is shown; a vertical step
            // switches back, so either axis toggles the layout.
            play.Tap("Horizontal_P1", 1);
            Assert.Equal("Keyboard", Text("label"));
            Assert.True(Shown("keyboardScheme"));
            Assert.False(Shown("controllerScheme"));
            play.Tap("Vertical_P1", 1);
            Assert.Equal("Controller", Text("label"));
            // A held stick switches the layout once, when it is let go.
            play.Hold("Horizontal_P1", 1, () => Assert.Equal("Controller", Text("label")));
            Assert.Equal("Keyboard", Text("label"));
        }

        [Fact]
        public void Job06_GraphicsQualityFullScreenAndResolutionsAreApplied()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click optionsButton\npress Submit");
            // The window opens on the settings in force.
            Assert.Equal((5, "1920x1080", true), (QualitySettings.GetQualityLevel(), Screen.width + "x" + Screen.height, Screen.fullScreen));
            // The first Submit opened the Graphics window and this one selects the quality slider;
            // three steps left take the level from 5 to 2.
            play.Do("press Submit");
            Assert.Equal("qualityLevel", Selected);
            play.Tap("Horizontal_P1", -1, 3);
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal("Simple", Text("qualityLabel"));

            // Clicking the full screen button turns full screen off and sets its label to Off.
            play.Do("click fullScreenButton\nwait 0.1");
            Assert.False(Screen.fullScreen);
            Assert.Equal("Off", Text("screenSet"));

            play.Do("press B_P1\nwait 1.1\nclick resolutionButton");
            string[] sizes = { "1280x720", "1360x768", "1366x768", "1600x900", "1920x1080", "2048x1152" };
            // The resolution starts at 1920x1080, which is index 4 of sizes, so four steps left
            // reach index 0; each later step right applies and labels the next size, and the five
            // steps left below return to 1280x720.
            play.Tap("Horizontal_P1", -1, 4);
            for (int i = 0; i < sizes.Length; i++)
            {
                Assert.Equal(sizes[i], Screen.width + "x" + Screen.height);
                Assert.Equal(sizes[i], Text("resolutionLabel"));
                play.Tap("Horizontal_P1", 1);
            }

            // At 1280x720 the cog sound plays once for the button, not again on every frame.
            play.Tap("Horizontal_P1", -1, 5);
            var efx = AudioManager.instance.efxSource;
            // The source is stopped once the slider is at its lowest size, so any sound in the
            // next half second would come from frames spent at that end.
            efx.Stop();
            play.Do("wait 0.5");
            Assert.Equal("1280x720", Text("resolutionLabel"));
            Assert.False(efx.isPlaying);

            // A screen size that no slider position stands for is kept when the window opens.
            using var other = new Play();
            // The size is set before the second game reaches the menu, and 1440x900 is not among
            // the slider's sizes.
            Screen.SetResolution(1440, 900, true);
            other.ToMenu();
            other.Do("click optionsButton\npress Submit\nwait 0.1");
            Assert.Equal("1440x900", Screen.width + "x" + Screen.height);
        }

        [Fact]
        public void Job07_AudioSliderSetsTheVolumeAndThePreviewToggles()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click optionsButton\nclick audioButton\nclick bgButton");
            var preview = Get<AudioSource>("Sound_menu");
            // Clicking the background button starts a preview, and the menu's audio source then
            // holds bgMusic as its one-shot clip.
            Assert.Equal("bgMusic", preview.oneShot.name);
            Assert.Equal("volumeSetting", Selected);
            // Three steps left bring the listener volume to 0.7, compared to three decimal places.
            play.Tap("Horizontal_P1", -1, 3);
            Assert.Equal(0.7f, AudioListener.volume, 3);
            play.Do("press B_P1\nwait 0.1\nclick bgButton");
            // Clicking the button a second time clears the preview clip, so the button toggles it.
            Assert.Null(preview.oneShot);
        }

        [Fact]
        public void Job08_CreditsScrollAndReturnOnBOrAtTheEnd()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click optionsButton\nclick creditsButton\nwait 1");
            // The height is read one second after opening and again one second later; the text
            // must have risen 50 units, compared to whole units.
            float start = Obj("textObj").transform.position.y;
            play.Do("wait 1");
            Assert.Equal(50, Obj("textObj").transform.position.y - start, 0);
            // B from the fourth player leaves the credits.
            play.Do("press B_P4");
            Assert.Equal("menu", Scene);

            // Left alone, the credits are still running after 32 seconds and return to the menu
            // within 1.1 seconds more.
            play.Do("click optionsButton\nclick creditsButton\nwait 32");
            Assert.Equal("Credits", Scene);
            play.Do("wait 1.1");
            Assert.Equal("menu", Scene);
        }

        [Fact]
        public void Job09_GameModesSetTheControllerOrOpenTheMatchSettings()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click playButton");
            // The game mode canvas opens with Single selected.
            Assert.Equal("singleButton", Selected);
            play.Do("click multiButton");
            // Multi sets the mode to King and opens the match settings without the Practice
            // button; B closes them again.
            Assert.Equal("King", GameController.controller.Mode);
            Assert.True(Shown("SingleSettings"));
            Assert.False(Shown("practiceButton"));
            play.Do("press B_P1");
            Assert.False(Shown("SingleSettings"));
            play.Do("click singleButton");
            Assert.Equal("VS", GameController.controller.Mode);
            play.Do("press B_P1");
            // From Single, one step down selects Practice and shows its description.
            play.Tap("Vertical_P1", 1);
            Assert.Equal("practiceButton", Selected);
            Assert.Equal("Practice combos", Text("modeDescription"));
            // Submitting Practice skips the match settings: it sets 2 players and lives of -1,
            // then goes straight to character select.
            play.Do("press Submit\nwait 0.1");
            Assert.Equal("Practice", GameController.controller.Mode);
            Assert.Equal(2, GameController.controller.numPlayers);
            Assert.Equal(-1, GameController.controller.numLives);
            Assert.Equal("CharSelect_menu", Scene);
        }

        [Fact]
        public void Job10_MatchSettingsReachTheControllerAndOpenCharacterSelect()
        {
            using var play = new Play();
            play.ToMenu();
            play.Do("click playButton\nclick singleButton");
            // The settings lists go mode, lives, time and bots, moving up from one to the next as
            // in StartMatch; these steps skip mode, move lives one step left, time two steps right
            // and bots two steps right, which fills the bots bar.
            play.Tap("Vertical_P1", -1);
            play.Tap("Horizontal_P1", -1);
            play.Tap("Vertical_P1", -1);
            play.Tap("Horizontal_P1", 1, 2);
            play.Tap("Vertical_P1", -1);
            play.Tap("Horizontal_P1", 1, 2);
            Assert.Equal(1f, Get<Scrollbar>("botsBar").value);
            play.Do("click select\nwait 0.1");
            Assert.Equal("CharSelect_menu", Scene);
            // Select passes lives of -1, 3 minutes, 4 players, bots on and teams off to the
            // controller.
            Assert.Equal((-1, 3, 4, true, false), (GameController.controller.numLives, GameController.controller.timeMinutes, GameController.controller.numPlayers, GameController.controller.bots, GameController.controller.teams));

            play.Do("press B_P1\nwait 0.1\nclick playButton\nclick multiButton");
            // In King mode, two steps right on the mode list hide the AI menu, and select leaves
            // teams and bots on with 4 players.
            play.Tap("Horizontal_P1", 1, 2);
            Assert.False(Shown("AIMenu"));
            play.Do("click select\nwait 0.1");
            Assert.Equal((true, true, 4, "King"), (GameController.controller.teams, GameController.controller.bots, GameController.controller.numPlayers, GameController.controller.Mode));
        }

        [Fact]
        public void Job23And25_MenuMusicFollowsTheSceneAndThePersistentObjectsAreKept()
        {
            using var play = new Play();
            // The controller and the Music object are captured first, so that after the credits
            // round trip the test can check they are the same instances.
            var controller = GameController.controller;
            var music = Obj("Music");
            play.ToMenu();
            Assert.True(AudioManager.instance.menuMusic.isPlaying);
            play.Do("click optionsButton\nclick creditsButton\nwait 0.1\npress B_P1\nwait 0.1");
            Assert.Same(controller, GameController.controller);
            Assert.True(music == Obj("Music"));
            Assert.True(Obj("AudioManager") != null);
            Assert.True(AudioManager.instance.menuMusic.isPlaying);
            Assert.False(AudioManager.instance.factoryMusic.isPlaying);
            // After the return, no object named EventSystem can be found.
            Assert.Null(GameObject.Find("EventSystem"));
        }
    }
}
