// Stand-in of Unity's built-in components and immediate-mode GUI. There is no renderer, animator,
// navigation mesh or physics engine: cameras only map points, animations keep which clip plays,
// agents walk in straight lines, colliders are boxes around their object, and the GUI keeps what
// OnGUI put on the screen this frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        /// <summary>The point at depth z in front of the camera under a screen point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), w = h * Screen.width / Screen.height;
            return transform.position + transform.rotation * new Vector3((2 * p.x / Screen.width - 1) * w, (2 * p.y / Screen.height - 1) * h, p.z);
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>A box of size around the object's position moved by center; it does not turn or scale.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray meets within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (Collider c in Host.Active<Collider>())
            {
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f)
                    {
                        if (origin[i] < c.min[i] || origin[i] > c.max[i]) far = -1;
                        continue;
                    }
                    float t1 = (c.min[i] - origin[i]) / d[i], t2 = (c.max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || (hitInfo.collider && hitInfo.distance <= near)) continue;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hitInfo.collider;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3 goal;
        bool hasPath, stopped;
        public Vector3 destination { get => goal; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            goal = target;
            hasPath = true;
            return true;
        }

        public void Stop(bool stopUpdates) => stopped = true;
        public void Resume() => stopped = false;

        /// <summary>Walks a straight line toward the destination until within the stopping distance.</summary>
        internal void Move()
        {
            if (hasPath && !stopped && Vector3.Distance(transform.position, goal) > stoppingDistance)
                transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        }
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public float speed = 1;
    }

    /// <summary>Nothing is animated: it keeps which clip plays.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

        public bool Play(string animation, PlayMode mode)
        {
            playing = animation;
            return true;
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
    }

    [Serializable]
    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        /// <summary>One thing OnGUI put on the screen: a Label, Texture or Button.</summary>
        public class Shown
        {
            public string kind, text;
            public Rect rect;
            public Texture texture;
            public Color color;
            public override string ToString() =>
                $"{kind} at ({rect.x:0}, {rect.y:0}): {text ?? (texture ? texture.name : "")}" + (color.a < 1 ? $" alpha {color.a:0.00}" : "");
        }

        /// <summary>What OnGUI showed in the last frame.</summary>
        public static readonly List<Shown> shown = new List<Shown>();
        /// <summary>A click for the next frame, in GUI coordinates, set by the start or a test.</summary>
        public static Vector2? click;
        public static int depth;
        public static Color color = Color.white;

        static void Show(string kind, Rect rect, string text, Texture texture) =>
            shown.Add(new Shown { kind = kind, rect = rect, text = text, texture = texture, color = color });

        public static void Label(Rect position, string text) => Show("Label", position, text, null);
        public static void Label(Rect position, string text, GUIStyle style) => Show("Label", position, text, null);
        public static void DrawTexture(Rect position, Texture image) => Show("Texture", position, null, image);

        public static bool Button(Rect position, string text)
        {
            Show("Button", position, text, null);
            return click.HasValue && position.Contains(click.Value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public class SliderEvent
        {
            readonly List<Action<float>> calls = new List<Action<float>>();
            public void AddListener(Action<float> call) => calls.Add(call);
            internal void Invoke(float value) => calls.ForEach(c => c(value));
        }

        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        /// <summary>Setting a new value calls onValueChanged's listeners.</summary>
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
