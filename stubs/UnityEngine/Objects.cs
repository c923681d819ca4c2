// Stand-in for the Unity engine's objects and components (Unity can't run here): only what src/ and a host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Only null converts to false here; in Unity a destroyed object also converts to false.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object {
        public readonly Transform transform;
        public int layer;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        // Awake runs when the component is added to an active object, else when the object is activated.
        public void SetActive(bool value) {
            activeSelf = value;
            if (value)
                foreach (Component c in components.Where(c => !c.awoken).ToList())
                    Awake(c);
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeSelf)
                Awake(c);
            return c;
        }

        void Awake(Component c) {
            c.awoken = true;
            SendMessage(c, "Awake", null);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive objects are included here, where Unity's GetComponentsInChildren skips them by
        /// default.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            Host.objects.Where(o => o.transform.IsUnder(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// The options argument is ignored, so a missing receiver is skipped silently here, where
        /// Unity logs an error under RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            foreach (Component c in components.ToList())
                SendMessage(c, methodName, value);
        }

        internal static void SendMessage(Component c, string methodName, object value) {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        internal bool awoken;

        public Transform transform => gameObject.transform;
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
    }

    public class Transform : Component {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent {
            get => parentTransform;
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform = value;
                position = p;
                rotation = r;
            }
        }

        public Vector3 position {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 eulerAngles {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);

        public void LookAt(Vector3 target) {
            Vector3 d = (target - position).normalized;
            rotation = Quaternion.Euler(new Vector3(MathF.Asin(-d.y), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI));
        }

        internal bool IsUnder(Transform t) => this == t || parent && parent.IsUnder(t);
    }

    public class Camera : Behaviour {
        public Color backgroundColor;
        public float nearClipPlane = 0.3f;
        public float fieldOfView = 60;
        public RenderTexture targetTexture;

        /// <summary>
        /// A disabled camera on an active object can be returned here, where Unity's Camera.main
        /// only takes an enabled camera.
        /// </summary>
        public static Camera main => Host.All<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p) {
            float w = targetTexture ? targetTexture.width : Screen.width, h = targetTexture ? targetTexture.height : Screen.height;
            float viewHeight = 2 * p.z * MathF.Tan(fieldOfView * MathF.PI / 360);
            Vector3 local = new Vector3((p.x / w - 0.5f) * viewHeight * w / h, (p.y / h - 0.5f) * viewHeight, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class RenderTexture : Object {
        public int width, height;

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Material : Object { }

    public class Renderer : Component {
        public bool enabled = true;
        public Material material;
    }

    public class Light : Behaviour { }

    public class TextMesh : Component {
        public string text;
    }

    /// <summary>
    /// The flags are only stored; no gravity or motion is simulated, unlike Unity.
    /// </summary>
    public class Rigidbody : Component {
        public bool isKinematic, useGravity = true;
    }

    // A box: a unit cube scaled by its transform's localScale, centred on its transform and turned with it.
    public class Collider : Component {
        public bool isTrigger;

        internal float Hit(Vector3 origin, Vector3 direction) {
            Quaternion back = Quaternion.Inverse(transform.rotation);
            Vector3 o = back * (origin - transform.position), d = back * direction;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++) {
                float half = transform.localScale[i] / 2;
                if (MathF.Abs(d[i]) < 1e-7f) {
                    if (MathF.Abs(o[i]) > half)
                        return -1;
                    continue;
                }
                float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }

        // Trigger bounds leave rotation out.
        internal bool Overlaps(Collider other) {
            Vector3 d = transform.position - other.transform.position, e = (transform.localScale + other.transform.localScale) / 2;
            return MathF.Abs(d.x) <= e.x && MathF.Abs(d.y) <= e.y && MathF.Abs(d.z) <= e.z;
        }
    }

    public class AudioSource : Behaviour {
        public float time;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }
}
