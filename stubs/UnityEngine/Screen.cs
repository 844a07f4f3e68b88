// A plain stand-in for the Unity engine, not the engine: screen, camera and GUI; nothing is drawn.

namespace UnityEngine {
    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen {
        public static int width { get; internal set; } = 480;
        public static int height { get; internal set; } = 800;
        public static ScreenOrientation orientation { get; internal set; }
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5;
        /// <summary>
        /// Any active camera is returned here; Unity's Camera.main returns only an enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p) {
            float x = (p.x / pixelWidth - 0.5f) * 2 * orthographicSize * pixelWidth / pixelHeight;
            return transform.position + new Vector3(x, (p.y / pixelHeight - 0.5f) * 2 * orthographicSize, p.z);
        }
    }

    public class Material {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component {
        public Material material = new Material();
    }

    public class Texture : Object {
    }

    // GUIText and GUITexture are placed in screen fractions: position is the centre, localScale the size.
    public class GUIElement : Behaviour {
        public bool HitTest(Vector3 screenPoint, Camera camera) {
            Vector3 p = transform.position, s = transform.localScale;
            return System.Math.Abs(screenPoint.x - p.x * Screen.width) <= s.x * Screen.width / 2
                && System.Math.Abs(screenPoint.y - p.y * Screen.height) <= s.y * Screen.height / 2;
        }
    }

    public class GUIText : GUIElement {
        public string text;
    }

    public class GUITexture : GUIElement {
        public Texture texture;
    }

    public struct Rect {
        /// <summary>
        /// The values are discarded, unlike Unity's Rect, which stores them.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public class GUIStyle {
    }

    public class GUILayoutOption {
    }

    public static class GUI {
        public static Color backgroundColor = new Color(1, 1, 1, 1);
    }

    // Lays nothing out: a control is recorded in Host.drawn, and a button is pressed when Host.Press named it.
    public static class GUILayout {
        public static void BeginArea(Rect area) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void FlexibleSpace() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

        public static bool Button(string text, params GUILayoutOption[] options) {
            Host.drawn.Add(("button", text, GUI.backgroundColor));
            return text == Host.pressed;
        }
        public static bool Button(Texture image, params GUILayoutOption[] options) {
            return Button(image.name, options);
        }
        public static void Label(string text, GUIStyle style) {
            Host.drawn.Add(("label", text, GUI.backgroundColor));
        }
    }
}
