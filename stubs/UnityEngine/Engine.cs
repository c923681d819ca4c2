// Stand-in for the Unity engine's frame loop and static services (Unity can't run here): only what src/ and a host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    // The engine's side for a host (tests, example): the level's objects, level builders, the frame loop.
    public static class Host {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
        public static bool quit;
        internal static string pendingLevel;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<T> All<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (AudioSource a in All<AudioSource>())
                if (a.isPlaying)
                    a.time += deltaTime;
            Triggers();
            Each("Start");
            Each("Update");
            Each("LateUpdate");
            Input.buttonsDown.Clear();
            Input.keysDown.Clear();
            Input.axes.Clear();
            if (pendingLevel != null) {
                Application.loadedLevelName = pendingLevel;
                pendingLevel = null;
                objects.Clear();
                levels[Application.loadedLevelName]();
            }
        }

        // Start once before a behaviour's first Update; Update and LateUpdate only after it.
        static void Each(string message) {
            foreach (MonoBehaviour m in All<MonoBehaviour>()) {
                if (!m.enabled || (message == "Start") == m.started)
                    continue;
                m.started = true;
                GameObject.SendMessage(m, message, null);
            }
        }

        static void Triggers() {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<Collider> colliders = All<Collider>();
            foreach (Collider a in colliders)
                foreach (Collider b in colliders)
                    if (a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b)) {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                            a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    }
            touching = now;
        }
    }

    public static class Application {
        public static string loadedLevelName;

        // Loads at the end of the frame, with the builder the host registered under that name.
        public static void LoadLevel(string name) {
            if (Host.levels.ContainsKey(name))
                Host.pendingLevel = name;
            else
                Console.Error.WriteLine($"Level '{name}' can't be loaded: no such level.");
        }

        public static void Quit() { Host.quit = true; }
    }

    public static class Time {
        public static float time, deltaTime;
    }

    public enum KeyCode { Escape = 27 }

    // What the host puts in for a frame lasts that frame; the mouse stays where it was put.
    public static class Input {
        public static HashSet<string> buttonsDown = new HashSet<string>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Screen {
        public static bool lockCursor;
        public static int width = 800, height = 600;
    }

    public static class RenderSettings {
        public static float fogDensity;
        public static Color fogColor;
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics {
        // Every collider the ray enters within maxDistance, triggers too; none that the ray starts inside.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
            direction = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Host.All<Collider>()) {
                float d = c.Hit(origin, direction);
                if (d >= 0 && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = origin + direction * d });
            }
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }
    }
}
