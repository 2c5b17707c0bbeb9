// Stand-in for Unity's UI, Analytics and the namespaces the scripts only import: components keep
// what they were told; Analytics prints each event.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string shown = "";
        // As in Unity, a null text shows as an empty one.
        public string text { get { return shown; } set { shown = value ?? ""; } }
    }

    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void RemoveAllListeners() { listeners.Clear(); }
            public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
        }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override void Cloned() { base.Cloned(); onClick = new ButtonClickedEvent(); }
    }

    public class Slider : MonoBehaviour { public float value; }

    public class CanvasScaler : MonoBehaviour { public Vector2 referenceResolution = new Vector2(800, 600); }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        // Every event sent, for the host and the tests to read.
        public static readonly List<(string name, IDictionary<string, object> data)> events = new List<(string, IDictionary<string, object>)>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add((customEventName, eventData));
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> kv in eventData) parts.Add(kv.Key + "=" + kv.Value);
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", parts));
        }
    }
}

namespace UnityEngine.EventSystems { internal class Imported { } }
namespace UnityEngine.Advertisements { internal class Imported { } }
