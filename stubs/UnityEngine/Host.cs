// A plain stand-in for the Unity engine, not the engine: what only the engine's player does, loading
// scenes, running frames, feeding input and recording the drawn controls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Host {
        // Scene builders in build order: 0 the menu, 1 the game.
        public static List<Action> scenes = new List<Action>();
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static List<(string kind, string label, Color color)> drawn = new List<(string, string, Color)>();
        internal static List<Component> components = new List<Component>();
        internal static int loaded;
        internal static int pending = -1;
        internal static string pressed;
        static bool building;

        public static void Load(int index) {
            foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(g);
            loaded = index;
            drawn.Clear();
            building = true;
            scenes[index]();
            building = false;
            foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) Wake(g);
        }

        // Awake, once per script, as soon as its object is active in the hierarchy.
        internal static void Wake(GameObject g) {
            if (building || !g.activeInHierarchy) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) {
                if (!m.awoken && !m.destroyed) {
                    m.awoken = true;
                    m.Send("Awake");
                }
            }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Send(GameObject g, string message, params object[] args) {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) {
                if (!m.destroyed && g.activeInHierarchy) m.Send(message, args);
            }
        }

        static void SendAll(string message, bool starting, params object[] args) {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) {
                if (m.destroyed || !m.enabled || !m.gameObject.activeInHierarchy || m.started == starting) continue;
                if (starting) m.started = true;
                m.Send(message, args);
            }
        }

        public static void Frame() {
            // Unlike the Unity player, where deltaTime follows real elapsed time, each frame here
            // lasts exactly timeScale/60 seconds.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            SendAll("Start", true);
            Physics2D.Step(Time.deltaTime);
            SendAll("Update", false);
            drawn.Clear();
            // OnGUI runs once per frame here, whereas Unity may call it several times a frame,
            // once per GUI event.
            SendAll("OnGUI", false);
            if (pending >= 0) {
                int index = pending;
                pending = -1;
                Load(index);
            }
        }

        public static void Key(string name) {
            Input.keys.Add(name.ToLowerInvariant());
            Frame();
            Input.keys.Clear();
        }

        // The mouse button is down for one frame and released in the next.
        public static void Click(float x, float y) {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown = Input.mouseHeld = true;
            Frame();
            Input.mouseDown = Input.mouseHeld = false;
            Input.mouseUp = true;
            Frame();
            Input.mouseUp = false;
        }

        public static void Touch(float x, float y) {
            foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended }) {
                Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
                Frame();
            }
            Input.touches = new Touch[0];
        }

        public static void Press(string label) {
            pressed = label;
            Frame();
            pressed = null;
        }

        public static void Rotate(ScreenOrientation orientation) {
            Screen.orientation = orientation;
            bool portrait = orientation == ScreenOrientation.Portrait;
            Screen.width = portrait ? 480 : 800;
            Screen.height = portrait ? 800 : 480;
        }

        public static void Platform(RuntimePlatform platform) {
            Application.platform = platform;
        }

        // The application is sent to the background.
        public static void Suspend() {
            // Only OnApplicationPause(true) is sent here; Unity also sends false when the
            // application returns.
            SendAll("OnApplicationPause", false, true);
        }
    }
}
