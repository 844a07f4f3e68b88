// A plain stand-in for the Unity engine, not the engine: the input that Host feeds for one frame at a time.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode { Q }

    public enum TouchPhase { Began, Ended, Canceled }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input {
        internal static HashSet<string> keys = new HashSet<string>();
        internal static bool mouseDown, mouseHeld, mouseUp;
        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown(string name) { return keys.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        /// <summary>
        /// Unlike Unity, which reads buttons defined in the input settings, this stub treats the
        /// button name as a key name.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return GetKeyDown(buttonName); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
