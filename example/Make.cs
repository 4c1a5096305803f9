// The host, which plays the engine's part: small helpers that keep the scene builders short.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Creates the objects and components that the scene builders need. Obj makes one named
    /// GameObject with an optional tag, layer, parent and active state, and most helpers here
    /// create their objects through it. Add, Canvas, Btn, Bar, Slide and Many each attach a
    /// component and set a field or two. Blank makes an asset by its parameterless constructor.
    /// Fill runs after a builder has set what it wants, and uses reflection to give each public
    /// reference that is still null a placeholder.
    /// </summary>
    static class Make
    {
        public static GameObject Obj(string name, object parent = null, bool active = true, string tag = null, int layer = 0)
        {
            var go = new GameObject(name) { layer = layer };
            // A null tag leaves the object with its default tag.
            if (tag != null) go.tag = tag;
            // The parent may be a GameObject or any Component. Any other non-null value fails the
            // cast with InvalidCastException.
            if (parent != null) go.transform.SetParent(parent is GameObject p ? p.transform : ((Component)parent).transform);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, object parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        public static GameObject Canvas(string name, bool active, object parent = null)
        {
            var go = Obj(name, parent, active);
            go.AddComponent<Canvas>();
            return go;
        }

        public static Button Btn(string name, object parent, Action onClick)
        {
            var b = Add<Button>(name, parent);
            // The Action is wrapped because onClick takes a UnityAction. A null action gives a
            // button with no listener, which the arena and score builders use for buttons that the
            // game wires itself.
            if (onClick != null) b.onClick.AddListener(() => onClick());
            return b;
        }

        public static Scrollbar Bar(string name, object parent, int steps)
        {
            var bar = Add<Scrollbar>(name, parent);
            bar.numberOfSteps = steps;
            return bar;
        }

        public static Slider Slide(string name, object parent, float max, bool whole, bool active = true)
        {
            var s = Add<Slider>(name, parent, active);
            s.maxValue = max;
            s.wholeNumbers = whole;
            return s;
        }

        public static T[] Many<T>(string prefix, int count, object parent) where T : Component
        {
            // Numbering starts at 1, so Many<Button>("mode", 3, p) makes mode1, mode2 and mode3
            // under p.
            return Enumerable.Range(1, count).Select(i => Add<T>(prefix + i, parent)).ToArray();
        }

        public static T Blank<T>(string name) where T : UnityEngine.Object, new()
        {
            return new T { name = name };
        }

        /// <summary>
        /// Fills each unset public reference of a script with a new child object named after the
        /// field: a GameObject with placeholder art, or an object holding the component; art and
        /// sound fields get a blank asset. Arrays and game scripts are left to the builder.
        /// </summary>
        public static T Fill<T>(T script, params string[] skip) where T : Component
        {
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // A field is skipped if its name is in skip or it already holds a live Unity
                // object. Arrays and plain values cast to null here, but none of the branches
                // below match them, so they stay as they are.
                if (skip.Contains(f.Name) || f.GetValue(script) as UnityEngine.Object != null) continue;
                Type t = f.FieldType;
                if (t == typeof(GameObject))
                {
                    // A GameObject field gets a child named after the field, carrying a
                    // SpriteRenderer as blank art.
                    var go = Obj(f.Name, script);
                    go.AddComponent<SpriteRenderer>();
                    f.SetValue(script, go);
                }
                else if (t == typeof(Transform)) f.SetValue(script, Obj(f.Name, script).transform);
                else if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))
                    f.SetValue(script, Obj(f.Name, script).AddComponent(t));
                else if (typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t))
                {
                    // Assets such as clips, sprites and textures need a public parameterless
                    // constructor; without one, CreateInstance throws.
                    var asset = (UnityEngine.Object)Activator.CreateInstance(t);
                    asset.name = f.Name;
                    f.SetValue(script, asset);
                }
            }
            // The same script is returned so a call can wrap its creation, as in
            // Fill(Add<Credits>("Credits")).
            return script;
        }
    }
}
