// Stand-in for the Unity engine's UI, event system, scene management and analytics service, not
// the engine itself: plain state, one selected element, Submit clicks it. The analytics stand-in
// sends nothing anywhere; it prints each event and keeps it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public void Select() { EventSystem.current.currentSelectedGameObject = gameObject; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            readonly List<UnityEngine.Events.UnityAction> listeners = new List<UnityEngine.Events.UnityAction>();
            public void AddListener(UnityEngine.Events.UnityAction call) { listeners.Add(call); }
            public void Invoke()
            {
                foreach (var call in listeners.ToList())
                {
                    try { call(); }
                    catch (System.Exception e) { Engine.Report(e); }
                }
            }
        }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float current;
        public float maxValue = 1;
        public bool wholeNumbers;
        public float value
        {
            get { return current; }
            set
            {
                float v = value < 0 ? 0 : value > maxValue ? maxValue : value;
                current = wholeNumbers ? Mathf.Round(v) : v;
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public int numberOfSteps;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
    /// <summary>The selected element; Submit clicks the selected button, and a horizontal axis
    /// pushed to its end moves the selected slider one step.</summary>
    public class EventSystem
    {
        public static readonly EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
        readonly Dictionary<string, float> lastAxis = new Dictionary<string, float>();

        internal void Reset()
        {
            currentSelectedGameObject = null;
            lastAxis.Clear();
        }

        internal void Process()
        {
            var selected = currentSelectedGameObject;
            bool usable = selected != null && selected.activeInHierarchy;
            var button = usable ? selected.GetComponent<UI.Button>() : null;
            if (button != null && button.enabled && Input.GetButtonDown("Submit")) button.onClick.Invoke();
            var slider = usable ? selected.GetComponent<UI.Slider>() : null;
            for (int i = 1; i <= 4; i++)
            {
                string axis = "Horizontal_P" + i;
                float h = Input.GetAxis(axis);
                lastAxis.TryGetValue(axis, out float before);
                lastAxis[axis] = h;
                if (slider != null && slider.enabled && (h == 1 || h == -1) && h != before)
                    slider.value += h * (slider.wholeNumbers ? 1 : slider.maxValue / 10);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only here because the game's scripts name this namespace; scenes load through
    /// Application and the build list in Engine.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Cloud.Analytics
{
    /// <summary>Stand-in for the analytics service: prints each event with its values and keeps it.</summary>
    public static class UnityAnalytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Engine.Output("[analytics] " + customEventName + " " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }
}
