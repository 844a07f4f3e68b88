// A plain stand-in for the Unity engine, not the engine: values, maths, time, application and saved settings.
using System.Globalization;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) {
            this.x = x; this.y = y;
        }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) {
            this.x = x; this.y = y; this.z = z;
        }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion {
        public Vector3 eulerAngles { get; private set; }
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        /// <summary>
        /// Components are compared exactly here; Unity treats colours within a small tolerance as
        /// equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf {
        public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
        public static float Log(float f) { return (float)System.Math.Log(f); }
        public static int Max(int a, int b) { return System.Math.Max(a, b); }
        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
    }

    public static class Random {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug {
        /// <summary>
        /// Messages go to standard output, mixed with the program's own output; Unity writes them
        /// to its log.
        /// </summary>
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, PS4 }

    public static class Application {
        public static RuntimePlatform platform { get; internal set; }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isConsolePlatform { get { return platform == RuntimePlatform.PS4; } }
        public static int loadedLevel { get { return Host.loaded; } }
        public static void LoadLevel(int index) { Host.pending = index; }
    }

    /// <summary>
    /// Settings live only in memory for one run here; Unity saves PlayerPrefs so they persist
    /// across runs.
    /// </summary>
    public static class PlayerPrefs {
        public static int GetInt(string key) {
            int value;
            return Host.prefs.TryGetValue(key, out value) ? value : 0;
        }
        public static void SetInt(string key, int value) { Host.prefs[key] = value; }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex;
    }

    public static class SceneManager {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.loaded }; }
        public static void LoadScene(int sceneBuildIndex) { Host.pending = sceneBuildIndex; }
    }
}
