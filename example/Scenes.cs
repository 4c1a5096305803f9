// The host, which plays the engine's part: the build list and a builder for each scene, making
// the objects that the game's scripts read, named, tagged and wired as the scripts look them up,
// with blank placeholder art. The engine has the scenes as files; here they are made in code.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
    /// <summary>
    /// Builds each scene in code and registers it by name. Register's order fixes the build
    /// indices, which LevelSelect relies on when it loads the stages by number. Each builder
    /// creates objects, assigns script fields directly and then calls Fill on the script, so only
    /// references the builder left null get placeholders. Any field assigned later, as Game_mode's
    /// singleOptions is, must therefore be skipped in Fill. Title also makes the fighter and scrap
    /// prefabs through Engine.Asset. One Arena builder serves three scenes, with a flag that adds
    /// either the stage hazards or the training canvas.
    /// </summary>
    static class Scenes
    {
        /// <summary>The build list, in the order of its indices.</summary>
        public static void Register()
        {
            // Indices follow the order of the calls: Title_screen 0, menu 1, CharSelect_menu 2,
            // LevelSelect 3, Factory_final 4, converyerBelt 5, Practice 6, ScoreScreen 7, Credits
            // 8.
            Engine.AddScene("Title_screen", Title);
            Engine.AddScene("menu", Menu);
            Engine.AddScene("CharSelect_menu", CharSelect);
            Engine.AddScene("LevelSelect", LevelSelect);
            Engine.AddScene("Factory_final", () => Arena(true));
            Engine.AddScene("converyerBelt", () => Arena(true));
            Engine.AddScene("Practice", () => Arena(false));
            Engine.AddScene("ScoreScreen", ScoreScreen);
            Engine.AddScene("Credits", Credits);
        }

        // ---- Title_screen, with the objects that persist ----
        static void Title()
        {
            // currentMusic is left null. Fill has just made the four track fields as children
            // named after them, so each track gets a blank clip carrying its field's name, such as
            // menuMusic.
            var audio = Fill(Add<AudioManager>("AudioManager"), "currentMusic");
            foreach (var track in new[] { audio.menuMusic, audio.factoryMusic, audio.conveyerMusic, audio.practiceMusic })
                track.clip = Blank<AudioClip>(track.name);

            var controllerObject = Obj("GameController");
            var controller = controllerObject.AddComponent<GameController>();
            var setup = controllerObject.AddComponent<GameSetup>();
            controllerObject.AddComponent<AudioSource>();
            // Four empty player slots; nothing is placed in them here.
            controller.Players = new GameObject[4];
            controller.scrapPart = Scrap();
            controller.cursorTexture = Blank<Texture2D>("cursor");
            controller.alarm = Blank<AudioClip>("alarm");
            string[] names = { "Chun Li", "Knight", "Prot", "Charzilla" };
            // One entry per name, in this order. The pic is the entry's index as a string, "0" to
            // "3", and every super lasts 3.
            setup.list = names.Select((n, i) => new GameSetup.Character { prefab = Fighter(n), pic = i.ToString(), superLength = 3 }).ToArray();

            // The Title_screen script sits on an object named EventSystem, and its start method is
            // the start button's click.
            var title = Add<Title_screen>("EventSystem");
            Btn("start", Canvas("TitleCanvas", true), title.start);
            var music = Obj("Music");
            music.AddComponent<AudioSource>();
            Fill(music.AddComponent<ChangeMusic>());
            music.AddComponent<DontDestroy>();
        }

        /// <summary>A character prefab: on layer 9, tagged Player, its fighter script and colliders off.</summary>
        static GameObject Fighter(string name)
        {
            var root = Obj(name, null, true, "Player", 9);
            var fighter = root.AddComponent<PlayController>();
            // The fighter script, the root collider and the hitbox collider all start off in the
            // prefab.
            fighter.enabled = false;
            root.AddComponent<Rigidbody2D>().isKinematic = true;
            root.AddComponent<BoxCollider2D>().enabled = false;
            // The KOH child starts inactive.
            fighter.KOH = Obj("KOH", root, false);
            var glow = Obj("glow", root);
            glow.AddComponent<SpriteRenderer>();
            glow.AddComponent<GlowColour>();
            var hitbox = Obj("hitbox", root);
            hitbox.AddComponent<BoxCollider2D>().enabled = false;
            // The hitbox deals 25 damage.
            hitbox.AddComponent<Damage>().damage = 25;
            // The finished root is returned through Engine.Asset, as the scrap and the HUD score
            // text are.
            return Engine.Asset(root);
        }

        static GameObject Scrap()
        {
            var scrap = Obj("scrap");
            scrap.AddComponent<SpriteRenderer>();
            scrap.AddComponent<Rigidbody2D>();
            scrap.AddComponent<BoxCollider2D>();
            var script = scrap.AddComponent<scrapScript>();
            scrap.AddComponent<AudioSource>();
            // Three part sprites, and one pickup sound at power 1.
            script.sprite = new[] { Blank<Sprite>("bolt"), Blank<Sprite>("gear"), Blank<Sprite>("plate") };
            script.pickUpSound = Blank<AudioClip>("pickUp");
            script.power = 1;
            return Engine.Asset(scrap);
        }

        // ---- menu ----
        static void Menu()
        {
            // Of the three menu canvases, only the main one starts active. menuCanvas lists them
            // as main, options, game mode.
            var mainCanvas = Canvas("MainMenuCanvas", true);
            var optionsCanvas = Canvas("OptionsMenuCanvas", false);
            var modeCanvas = Canvas("GameModeCanvas", false);
            var manager = Add<MenuManager>("MenuManager");
            manager.menuCanvas = new[] { mainCanvas, optionsCanvas, modeCanvas };
            manager.mainMenuCanvas = mainCanvas.GetComponent<Canvas>();
            manager.optionsMenuCanvas = optionsCanvas.GetComponent<Canvas>();
            // Fill comes after the canvases are set, so they are kept and only the manager's
            // remaining null fields get placeholders.
            Fill(manager);

            var main = Add<Main_menu>("Main_menu", mainCanvas);
            Add<Animation>("cog", main);
            main.playButton = Btn("playButton", main, manager.playGame).gameObject;
            main.optionsButton = Btn("optionsButton", main, manager.optionsMenu).gameObject;
            main.quitButton = Btn("quitButton", main, manager.quitGame).gameObject;
            main.buttonState = 1;
            Fill(main);
            main.gameObject.AddComponent<ButtonSelect>().selectButton = main.playButton.GetComponent<Button>();
            manager.mainMenu = main.gameObject;

            var options = Add<Options>("Options", optionsCanvas);
            options.trackingButton = Btn("trackingButton", options, options.loadTracking).gameObject;
            options.controlsButton = Btn("controlsButton", options, options.loadControls).gameObject;
            options.graphicsButton = Btn("graphicsButton", options, options.loadGraphics).gameObject;
            options.audioButton = Btn("audioButton", options, options.loadAudio).gameObject;
            options.creditsButton = Btn("creditsButton", options, options.loadCredits).gameObject;
            options.buttonState = 2;

            // Each options window starts inactive on the options canvas and points back at the
            // Options object.
            var tracking = Add<Tracking_menu>("Tracking_menu", optionsCanvas, false);
            tracking.optionsMenu = options.gameObject;
            tracking.trackingButton = Btn("trackingButton", tracking, tracking.toggleTracking);
            Fill(tracking);

            var controls = Add<Controller>("Controller", optionsCanvas, false);
            controls.optionsMenu = options.gameObject;
            Fill(controls);

            var graphics = Add<Graphics_menu>("Graphics_menu", optionsCanvas, false);
            graphics.optionsMenu = options.gameObject;
            graphics.graphicsButton = Btn("graphicsButton", graphics, graphics.setQuality);
            graphics.fullScreenButton = Btn("fullScreenButton", graphics, graphics.setFullScreen);
            graphics.resolutionButton = Btn("resolutionButton", graphics, graphics.setResolution);
            // Quality and resolution sliders run over whole numbers from 0 to 5 and start
            // inactive, as their labels do.
            graphics.qualityLevel = Slide("qualityLevel", graphics, 5, true, false);
            graphics.resolutionLevel = Slide("resolutionLevel", graphics, 5, true, false);
            graphics.qualityLabel = Add<Text>("qualityLabel", graphics, false);
            graphics.resolutionLabel = Add<Text>("resolutionLabel", graphics, false);
            Fill(graphics);

            var sound = Add<Sound_menu>("Sound_menu", optionsCanvas, false);
            sound.gameObject.AddComponent<AudioSource>();
            sound.optionsMenu = options.gameObject;
            sound.bgButton = Btn("bgButton", sound, sound.bgAdjust);
            // The volume slider is continuous from 0 to 1 and starts at full volume.
            sound.volumeSetting = Slide("volumeSetting", sound, 1, false, false);
            sound.volumeSetting.value = 1;
            Fill(sound);

            options.trackingWindow = tracking.gameObject;
            options.controlsWindow = controls.gameObject;
            options.graphicsWindow = graphics.gameObject;
            options.audioWindow = sound.gameObject;
            Fill(options);
            options.gameObject.AddComponent<ButtonSelect>().selectButton = options.graphicsButton.GetComponent<Button>();

            var mode = Add<Game_mode>("Game_mode", modeCanvas);
            mode.practiceButton = Btn("practiceButton", mode, mode.Practice).gameObject;
            mode.singleButton = Btn("singleButton", mode, mode.VS).gameObject;
            mode.multiButton = Btn("multiButton", mode, mode.King).gameObject;
            mode.buttonState = 1;
            Fill(mode, "singleOptions");
            mode.gameObject.AddComponent<ButtonSelect>().selectButton = mode.singleButton.GetComponent<Button>();

            var settings = Add<SingleSettings>("SingleSettings", modeCanvas, false);
            settings.gameMode = mode.gameObject;
            // SingleSettings shares the description and the two images that Fill(mode) has just
            // created.
            settings.modeDescription = mode.modeDescription;
            settings.imageVS = mode.imageVS;
            settings.imageKOH = mode.imageKOH;
            // Four sub-menus. Each has count buttons and a bar with as many steps; for example,
            // lives gets lives1 to lives10 and a livesBar with 10 steps.
            settings.menus = new[] { ("mode", 3), ("lives", 10), ("time", 5), ("bots", 3) }
                .Select(m => new SingleSettings.menuList { buttons = Many<Button>(m.Item1, m.Item2, settings), bar = Bar(m.Item1 + "Bar", settings, m.Item2) })
                .ToArray();
            Btn("select", settings, settings.select);
            Fill(settings);
            mode.singleOptions = settings.gameObject;
        }

        static void Credits()
        {
            var credits = Fill(Add<Credits>("Credits"));
            // Credits returns to the menu scene.
            credits.level = "menu";
        }

        // ---- CharSelect_menu ----
        static void CharSelect()
        {
            var manager = Add<GameManager>("GameManager");
            var type = Add<charType>("charType");
            // The three character-select canvases (regular, team, practice) all start inactive.
            type.regular = Canvas("regular", false).GetComponent<Canvas>();
            type.team = Canvas("team", false).GetComponent<Canvas>();
            type.practice = Canvas("practice", false).GetComponent<Canvas>();
            Fill(type);
            // One inactive ready splash is shared by all nine slots made below.
            var ready = Obj("readySplash", null, false);
            // Four regular slots, four team slots and one practice slot.
            manager.Players = Slots(type.regular, 4, ready);
            manager.TeamPlayers = Slots(type.team, 4, ready);
            manager.PracticePlayers = Slots(type.practice, 1, ready);
        }

        /// <summary>One slot a player: a panel with an Image, holding the slot's script and bar.</summary>
        static GameObject[] Slots(Canvas canvas, int count, GameObject ready)
        {
            return Enumerable.Range(1, count).Select(i =>
            {
                // Each slot is a child of its own panel, so the second slot can be reached as
                // "Slot2Panel/Slot2".
                var panel = Add<Image>("Slot" + i + "Panel", canvas);
                var slot = Obj("Slot" + i, panel);
                var bar = slot.AddComponent<Scrollbar>();
                // The slot's bar has 4 steps.
                bar.numberOfSteps = 4;
                var select = Fill(slot.AddComponent<characterSelect>());
                // The player number is 1-based and stored as a string, so Slot2 holds "2".
                select.player = i.ToString();
                select.readySplash = ready;
                return slot;
            }).ToArray();
        }

        // ---- LevelSelect ----
        static void LevelSelect()
        {
            var load = Add<ClickToLoadAsync>("ClickToLoadAsync");
            // The loading bar has 2 steps.
            load.bar = Bar("bar", load, 2);
            // Build indices 4 and 5 are Factory_final and converyerBelt in Register's order.
            load.stage1 = Btn("stage1", load, () => load.ClickAsynce(4));
            load.stage2 = Btn("stage2", load, () => load.ClickAsynce(5));
            // The loading image starts inactive. Its loading text starts active, while the loaded
            // text and the cog start inactive.
            var loading = Obj("loadingImage", load, false);
            load.loadingImage = loading;
            load.loadingText = Obj("loadingText", loading);
            load.loadedText = Obj("loadedText", loading, false);
            load.loadingCog = Obj("loadingCog", loading, false);
            var tips = Add<loadTips>("loadTips", loading);
            // Eight tip sprites, tip1 to tip8, shown 2 apart.
            tips.tipImages = Enumerable.Range(1, 8).Select(i => Blank<Sprite>("tip" + i)).ToArray();
            tips.tipTime = 2;
            Fill(tips);
            Fill(load);
            // sceneToLoad 4 is Factory_final.
            Add<levelSelect>("levelSelect").sceneToLoad = 4;
            Fill(Add<LoadOnClick>("LoadOnClick"));
        }

        // ---- the arenas: Factory_final and converyerBelt (stages), Practice ----
        static void Arena(bool stage)
        {
            var manager = Add<GameManager>("GameManager");
            var hudScore = Obj("hudScore");
            hudScore.AddComponent<scoringHUD>().textbox = hudScore.AddComponent<Text>();
            Engine.Asset(hudScore);
            // HUD canvases for 2, 3 and 4 players and for teams, all inactive; the team canvas
            // holds four HUDs.
            manager.canvas2P = Hud("canvas2P", 2, hudScore);
            manager.canvas3P = Hud("canvas3P", 3, hudScore);
            manager.canvas4P = Hud("canvas4P", 4, hudScore);
            manager.canvasTeam = Hud("canvasTeam", 4, hudScore);
            // The four HUD position markers start inactive.
            manager.hudPos2 = Obj("hudPos2", null, false);
            manager.hudPos3 = Obj("hudPos3", null, false);
            manager.hudPos4 = Obj("hudPos4", null, false);
            manager.teamPos = Obj("teamPos", null, false);
            manager.etcCanvas = Canvas("etcCanvas", true).GetComponent<Canvas>();

            var pauseCanvas = Canvas("PauseCanvas", false);
            manager.pauseScreen = pauseCanvas.GetComponent<Canvas>();
            // The pause buttons are made with no listeners.
            manager.contButton = Btn("contButton", pauseCanvas, null);
            manager.restButton = Btn("restButton", pauseCanvas, null);
            manager.commandList = Btn("commandList", pauseCanvas, null);
            manager.quitButton = Btn("quitButton", pauseCanvas, null);
            var commandCanvas = Canvas("CommandListCanvas", false);
            manager.commandListSpash = commandCanvas.GetComponent<Canvas>();
            var pause = Add<pauseScreen>("pauseScreen");
            pause.commandListSplash = manager.commandListSpash;
            pause.pauseSplash = manager.pauseScreen;
            pause.commandList = manager.commandList;
            pause.buttons = Obj("buttons", commandCanvas);
            // Both arrays have five entries, and the loop fills indices 1 to 4, so index 0 stays
            // null.
            pause.characterButton = new Button[5];
            pause.charCommands = new GameObject[5];
            for (int i = 1; i <= 4; i++)
            {
                // The copy gives each lambda its own number. Capturing i directly would make every
                // button call loadMoveList(5), the value i has when the loop ends.
                int character = i;
                pause.characterButton[i] = Btn("moveList" + i, pause.buttons, () => pause.loadMoveList(character));
                pause.charCommands[i] = Obj("moves" + i, commandCanvas, false);
            }

            if (!stage)
            {
                // Only Practice gets a training canvas with trainingOptions.
                var training = Canvas("trainingCanvas", true);
                manager.trainingCanvas = training.GetComponent<Canvas>();
                Fill(Add<trainingOptions>("trainingOptions", training));
            }

            manager.super = Obj("super");
            manager.super.AddComponent<Renderer>();
            // Four inactive particle objects, afterSuper0 to afterSuper3.
            manager.afterSuper = Enumerable.Range(0, 4).Select(i =>
            {
                var after = Obj("afterSuper" + i, null, false);
                after.AddComponent<ParticleSystem>();
                return after;
            }).ToArray();
            // Death prefabs in the order Prot, Knight, Chun Li, Charzilla; for example,
            // "ProtDeath" sits at index 0.
            manager.death = new[] { "Prot", "Knight", "Chun Li", "Charzilla" }.Select(n => Engine.Asset(Obj(n + "Death"))).ToArray();
            // Three root lights, light1 to light3; in the stages, StageParts gives the same array
            // to the Timer.
            manager.lights = Many<Light>("light", 3, null);
            Vector3[] points = { new Vector3(-8, 0), new Vector3(8, 0), new Vector3(-4, 4), new Vector3(4, 4) };
            // spawn1 to spawn4: two on the ground at x = ±8, and two raised at x = ±4, y = 4.
            manager.spawnPoints = points.Select((p, i) =>
            {
                var point = Obj("spawn" + (i + 1));
                point.transform.position = p;
                return point;
            }).ToArray();
            // Four per-player event systems, EventSystemP1 to EventSystemP4, all inactive.
            manager.eventSys = Enumerable.Range(1, 4).Select(i => Obj("EventSystemP" + i, null, false)).ToArray();
            Fill(manager);
            var camera = Add<Camera>("Main Camera");
            camera.tag = "MainCamera";
            // The camera's orthographic size of 10 gives a view 20 units tall around the origin.
            // It sits at z = -10, in front of the scene.
            camera.orthographicSize = 10;
            camera.transform.position = new Vector3(0, 0, -10);
            for (int i = 0; i < 4; i++)
            {
                var movie = Blank<MovieTexture>("Supers/" + i);
                movie.audioClip = Blank<AudioClip>("superSound" + i);
                // Each super movie is registered as a resource under the path that is also its
                // name, "Supers/0" to "Supers/3", with its sound attached.
                Engine.AddResource("Supers/" + i, movie);
            }

            // The platforms' colliders report to the hill through its Rigidbody2D.
            var hill = Obj("KingOfTheHill");
            // The hill's body is kinematic.
            hill.AddComponent<Rigidbody2D>().isKinematic = true;
            for (int i = 1; i <= 3; i++)
            {
                // Three inactive platforms. Each has its particle emission and collider off, plus
                // a glow child whose emission is also off.
                var platform = Obj("platform" + i, hill, false);
                platform.AddComponent<ParticleSystem>().enableEmission = false;
                platform.AddComponent<BoxCollider2D>().enabled = false;
                Obj("glow", platform).AddComponent<ParticleSystem>().enableEmission = false;
            }
            // numPlatforms matches the three platforms just made.
            hill.AddComponent<KingOfTheHill>().numPlatforms = 3;

            if (stage) StageParts(manager);
        }

        /// <summary>A HUD canvas with one HUD a player, each with the children GameController looks up.</summary>
        static Canvas Hud(string name, int players, GameObject hudScore)
        {
            var canvas = Canvas(name, false);
            for (int p = 1; p <= players; p++)
            {
                // HUDs are tagged per player, such as HUDP1, as are their smoke and grind children
                // (LeftSmokeP1, grind_1).
                var hud = Obj("Player" + p + "HUD", canvas, true, "HUDP" + p);
                foreach (var part in new[] { "Health", "Health2", "ScrapMeter", "Profile", "ProfileL2", "Holder", "sparkle", "Trigger" })
                    Add<Image>(part, hud);
                Obj("livesBG", hud);
                Add<Text>("Lives", hud);
                Obj("leftSmoke", hud, true, "LeftSmokeP" + p);
                Obj("grind", hud, true, "grind_" + p).AddComponent<ParticleSystem>();
                var score = hud.AddComponent<scoreIncrease>();
                // scoreIncrease counts players from zero, so Player1HUD gets 0.
                score.player = p - 1;
                score.hudScore = hudScore;
            }
            return canvas.GetComponent<Canvas>();
        }

        static void StageParts(GameManager manager)
        {
            var timer = Add<Timer>("Timer");
            timer.gameObject.AddComponent<AudioSource>();
            // The Timer reuses the arena's three lights and colours them red. Its doors child
            // starts inactive.
            timer.lights = manager.lights;
            timer.lightColour = Color.red;
            timer.doors = Obj("doors", timer, false);
            Fill(timer);

            var steam = Add<steamHazard>("steamHazard");
            steam.pipe1 = Pipe("pipe1", steam);
            steam.pipe2 = Pipe("pipe2", steam);
            // Both pipes also serve as the pipe animations.
            steam.pipeAnimations = new[] { steam.pipe1, steam.pipe2 };

            var door = Add<ScrollingDoor>("door");
            door.left = Obj("doorLeft", door).transform;
            door.right = Obj("doorRight", door).transform;
            // The two door halves sit mirrored at x = ±14.4, y = -15.6.
            door.left.position = new Vector3(-14.4f, -15.6f, 0);
            door.right.position = new Vector3(14.4f, -15.6f, 0);
            Add<SpriteRenderer>("lightning").gameObject.AddComponent<LightningBolt>();
            Add<SpinningThing>("cog");
            Add<SpriteRenderer>("background").gameObject.AddComponent<ToBackground>();
            var machines = Add<SpriteRenderer>("machines");
            // Sorting order 1 for the machines and 2 for the foreground; the background's
            // ToBackground gets no order here.
            machines.gameObject.AddComponent<ToMidground>().order = 1;
            Add<SpriteRenderer>("foreground").gameObject.AddComponent<ToForeground>().order = 2;
            // The sparks are a child of the machines.
            Add<ParticleSystem>("sparks", machines).gameObject.AddComponent<ParticlePosition>();
            Add<ParticleSystem>("steamPuff").gameObject.AddComponent<ParticleRotation>();
        }

        static GameObject Pipe(string name, Component parent)
        {
            var pipe = Obj(name, parent);
            pipe.AddComponent<Animator>();
            pipe.AddComponent<BoxCollider2D>().enabled = false;
            // Each pipe's damage script points at its own pipe, whose collider starts off.
            pipe.AddComponent<EnvironmentDamage>().steam_Damage = pipe;
            return pipe;
        }

        // ---- ScoreScreen ----
        static void ScoreScreen()
        {
            var manager = Add<GameManager>("GameManager");
            // The inactive select screen holds four buttons with no listeners.
            var select = Obj("selectScreen", null, false);
            manager.menuButton = Btn("menuButton", select, null);
            manager.rematchButton = Btn("rematchButton", select, null);
            manager.levelButton = Btn("levelButton", select, null);
            manager.characterButton = Btn("characterButton", select, null);
            manager.selectScreen = select;
            Fill(manager);

            // Both results canvases start active and are shared by scoringScript and SetupCanvas.
            var results = new[] { Canvas("resultsCanvas", true), Canvas("teamResultsCanvas", true) };
            var scoring = Add<scoringScript>("scoringScript");
            scoring.resultsCanvas = results;
            scoring.selectScreen = select;
            // Four per-player widgets of each kind sit under the first results canvas, named with
            // 1-based suffixes such as playerPic1 to playerPic4.
            scoring.playerPic = Many<Image>("playerPic", 4, results[0]);
            scoring.playerNumText = Many<Text>("playerNumText", 4, results[0]);
            scoring.playerKillCount = Many<Text>("playerKillCount", 4, results[0]);
            scoring.playerDeathCount = Many<Text>("playerDeathCount", 4, results[0]);
            scoring.playerScore = Many<Text>("playerScore", 4, results[0]);
            scoring.playerPlace = Many<Text>("playerPlace", 4, results[0]);
            scoring.playerPlaceImage = Many<Image>("playerPlaceImage", 4, results[0]);
            scoring.sparkleEffect = Many<Image>("sparkleEffect", 4, results[0]);
            // Every sparkle starts disabled.
            foreach (var sparkle in scoring.sparkleEffect) sparkle.enabled = false;
            // Player colours by index, from 0 to 3: red, blue, green, yellow.
            scoring.playerColor = new[] { Color.red, Color.blue, Color.green, Color.yellow };
            scoring.positionBG = new[] { "1st", "2nd", "3rd", "4th" }.Select(n => Blank<Sprite>("place" + n)).ToArray();
            scoring.teamScore = Many<Text>("teamScore", 2, results[1]);
            scoring.teamPlace = Many<Text>("teamPlace", 2, results[1]);
            scoring.teamPlaceImage = Many<Image>("teamPlaceImage", 2, results[1]);
            scoring.teamPositionBG = new[] { Blank<Sprite>("victory"), Blank<Sprite>("defeat") };
            Fill(scoring);

            var canvas = Add<SetupCanvas>("SetupCanvas");
            canvas.resultsCanvas = results;
            Fill(canvas);
            Add<EndScreen>("EndScreen");
        }
    }
}
