// The host, which plays the engine's part: it loads the scenes, runs the frames and turns the
// player's typed commands into input, clicks, scene events and contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Turns typed text into game actions. Start resets the engine for the game's assembly, sends
    /// output to echo, sets the save folder and registers the scene builders before booting
    /// Title_screen. Do splits its input into lines, and Command breaks each line into words and
    /// dispatches on the first. Commands that press, hold, click or call advance one Engine.Frame
    /// so that the scripts react before the next line. Find resolves names, fighter aliases and
    /// paths for every command that targets an object. Show and ShowFields report state through
    /// Engine.Output.
    /// </summary>
    public class Runner
    {
        /// <summary>
        /// Never null once constructed, because a missing callback is replaced by a lambda that
        /// ignores the line.
        /// </summary>
        readonly Action<string> echo;

        /// <summary>The host prints through echo; without one it is silent.</summary>
        public Runner(Action<string> echo = null) { this.echo = echo ?? (line => { }); }

        /// <summary>Starts the game at Title_screen.</summary>
        public void Start(string dataPath)
        {
            // Reset comes first, and Boot comes last so that Title_screen is already in the build
            // list that Scenes.Register fills.
            Engine.Reset(typeof(GameController).Assembly);
            Engine.Output = echo;
            Application.persistentDataPath = dataPath;
            Scenes.Register();
            Engine.Boot("Title_screen");
        }

        /// <summary>Runs each line as a command; false once the game has quit.</summary>
        public bool Do(string lines)
        {
            // Stops at the first line that quits, so "press Fire1\nquit\nwait 1" never runs the
            // wait.
            foreach (var line in lines.Split('\n'))
                if (!Command(line)) return false;
            return true;
        }

        bool Command(string line)
        {
            // Everything after a '#' is dropped. A word is either a double-quoted run, kept with
            // its spaces but without the quotes, or a run of non-space characters. For example,
            // click "Main Menu" # go yields ["click", "Main Menu"].
            var words = Regex.Matches(line.Split('#')[0], "\"([^\"]*)\"|(\\S+)")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            // A blank line does nothing but still reports whether the game has asked to quit.
            if (words.Length == 0) return !Engine.QuitRequested;
            // The ArgumentException thrown for a missing word reaches Program's loop, which prints
            // it after "? " and keeps reading.
            string arg(int i) => i < words.Length ? words[i] : throw new ArgumentException("'" + words[0] + "' needs more words");
            switch (words[0])
            {
                case "quit": return false;
                // InvariantCulture makes "0.5" parse the same in every locale. Text that is not a
                // number throws FormatException, which Program's loop reports.
                case "wait": Engine.Run(float.Parse(arg(1), CultureInfo.InvariantCulture)); break;
                case "press": Input.PressButton(arg(1)); Engine.Frame(); break;
                case "axis": Input.SetAxis(arg(1), float.Parse(arg(2), CultureInfo.InvariantCulture)); break;
                // The key name must match a KeyCode member exactly, as in "Escape"; anything else
                // throws ArgumentException.
                case "key": Input.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), arg(1))); Engine.Frame(); break;
                case "click": Click(arg(1)); Engine.Frame(); break;
                // An optional fourth word becomes the method's single argument.
                case "call": Call(Find(arg(1)), arg(2), words.Length > 3 ? words[3] : null); Engine.Frame(); break;
                // Only touch asks Find for a touchable object, so a contact goes to the copy whose
                // collider is on.
                case "touch": Engine.Contact(Find(arg(1), true), Find(arg(2), true), true); break;
                case "part": Engine.Contact(Find(arg(1)), Find(arg(2)), false); break;
                case "show": if (words.Length > 1) ShowFields(Find(words[1])); else Show(); break;
                default: Engine.Output("unknown command: " + words[0]); break;
            }
            // False ends both Do and Program's read loop.
            return !Engine.QuitRequested;
        }

        void Click(string name)
        {
            // Takes the first active object with that name whose Button component is enabled. When
            // there is none, the name goes to the host's GUI.Click instead.
            var button = Engine.Objects().Where(g => g.name == name && g.activeInHierarchy)
                .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
            if (button != null) button.onClick.Invoke();
            else GUI.Click(name);
        }

        static void Call(GameObject target, string method, string arg)
        {
            foreach (var script in target.GetComponents<MonoBehaviour>())
            {
                // For each script on the target, takes the first public method with the right name
                // and with zero parameters, or one when an argument was given. Each script that
                // has such a method is invoked.
                var m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                if (m == null) continue;
                // An int parameter gets the argument parsed as a number; any other parameter is
                // handed the raw string.
                var args = arg == null ? new object[0] : new object[] { m.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(arg) : arg };
                // An exception thrown inside the game's method is unwrapped and passed to
                // Engine.Report instead of ending the command loop.
                try { m.Invoke(script, args); }
                catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
            }
        }

        /// <summary>
        /// The active object of that name; P1 to P4 name the fighters, and A/B a child B of A.
        /// Where several share the name, a contact takes the first whose collider is on.
        /// </summary>
        public static GameObject Find(string path, bool touchable = false)
        {
            var parts = path.Split('/');
            // The first segment matches either an object's name or a fighter alias. For example,
            // "P2/hitbox" starts from the PlayController whose playerNum is 2.
            var found = Engine.Objects().Where(g => g.activeInHierarchy && (g.name == parts[0] || Fighter(g, parts[0]))).ToList();
            // Each later segment steps down one level, through active direct children only.
            foreach (var part in parts.Skip(1))
                found = found.SelectMany(g => g.transform.Cast<Transform>()).Select(t => t.gameObject)
                    .Where(g => g.name == part && g.activeInHierarchy).ToList();
            // With touchable set, the first object found with no Collider2D or an enabled one
            // wins. Otherwise, or when none qualifies, the first object found is used.
            var pick = touchable ? found.FirstOrDefault(g => g.GetComponent<Collider2D>() == null || g.GetComponent<Collider2D>().enabled) : null;
            return pick ?? found.FirstOrDefault() ?? throw new ArgumentException("no active object named " + path);
        }
        static bool Fighter(GameObject g, string alias)
        {
            var fighter = g.GetComponent<PlayController>();
            // The alias is "P" followed by playerNum, so playerNum 1 answers to "P1".
            return fighter != null && "P" + fighter.playerNum == alias;
        }

        void Show()
        {
            // Starts with three summary lines: the scene, time and timeScale; the selected object;
            // and quality, screen and audio.
            var lines = new List<string>
            {
                "scene " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00") + " s, timeScale " + Time.timeScale,
                "selected: " + (EventSystem.current.currentSelectedGameObject != null ? EventSystem.current.currentSelectedGameObject.name : "nothing"),
                "quality " + QualitySettings.GetQualityLevel() + ", screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full" : " windowed")
                    + ", volume " + AudioListener.volume + (AudioListener.pause ? ", sound paused" : ""),
            };
            foreach (var g in Engine.Objects().Where(g => g.activeInHierarchy))
                foreach (var c in g.GetComponents<Component>())
                {
                    // Each component yields a line only when it is in a notable state. For
                    // canvases, only root canvases count, so nested ones are not listed.
                    string state = c switch
                    {
                        Canvas x when x.enabled && g.transform.parent == null => "canvas shown",
                        Text x when x.enabled && x.text != "" => "text \"" + x.text + "\"",
                        Image x when x.enabled && (x.sprite != null || x.fillAmount != 1) => "image fill " + x.fillAmount.ToString("0.###") + (x.sprite != null ? ", sprite " + x.sprite.name : ""),
                        Toggle x => "toggle " + (x.isOn ? "on" : "off"),
                        Slider x => "slider " + x.value,
                        Light x => "light " + (x.enabled ? "on" : "off") + ", " + x.color + ", intensity " + x.intensity,
                        AudioSource x when x.isPlaying || x.oneShot != null => "playing " + (x.isPlaying ? x.clip?.name : "") + (x.oneShot != null ? " one-shot " + x.oneShot.name : ""),
                        _ => null,
                    };
                    if (state != null) lines.Add(g.name + ": " + state);
                }
            // Text drawn by the host's immediate-mode GUI follows the object lines.
            lines.AddRange(GUI.Drawn);
            foreach (var l in lines) Engine.Output(l);
        }

        static void ShowFields(GameObject target)
        {
            foreach (var script in target.GetComponents<MonoBehaviour>())
                foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    Engine.Output(script.GetType().Name + "." + f.Name + " = " + Describe(f.GetValue(script)));
        }
        static string Describe(object value)
        {
            // Unity's bool conversion reports a destroyed or missing object as "null".
            if (value is UnityEngine.Object o) return o ? o.name : "null";
            // Arrays are described element by element, recursively, as in "[light1, light2,
            // light3]".
            if (value is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Describe)) + "]";
            return value?.ToString() ?? "null";
        }
    }
}
