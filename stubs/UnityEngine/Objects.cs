// Stand-in for the Unity engine, which can't be had here: the scene's objects and components, and
// the input, time and physics queries that the scripts call, written from their calls. Engine.cs
// runs their frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A copy of the original with copies of its components, joined to the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
                copy.Add(component.Copy());
            return copy;
        }

        // Done at the end of the frame that is t seconds from now.
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.destroys.Add((obj as GameObject, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        bool active = true;

        // A new object joins the scene.
        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs to its first yield now; Engine resumes it.
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Quaternion rotation = Quaternion.identity;
        Vector3 offset;

        // A child keeps its offset from its parent.
        public Vector3 position
        {
            get => parent == null ? offset : parent.position + offset;
            set => offset = parent == null ? value : value - parent.position;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta, anchoredPosition;
    }

    // Every collider here is a box without rotation, its centre at center from its object.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;

        // A force over one 0.02 s physics step on a mass of 1.
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public class AudioClip : Object
    {
    }

    // Keeps whether it plays; makes no sound.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>();

        // A perspective ray through a screen pixel, counted from the bottom left.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float up = MathF.Tan(fieldOfView * MathF.PI / 360);
            float across = up * pixelWidth / pixelHeight;
            Vector3 local = new Vector3((position.x / pixelWidth * 2 - 1) * across, (position.y / pixelHeight * 2 - 1) * up, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest collider of the scene that the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Engine.Active<Collider>())
            {
                Vector3 centre = collider.transform.position + collider.center;
                float near = 0, far = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float t1 = (centre[axis] - collider.size[axis] / 2 - ray.origin[axis]) / ray.direction[axis];
                    float t2 = (centre[axis] + collider.size[axis] / 2 - ray.origin[axis]) / ray.direction[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { W, A, S, D, E, Q, Space, Escape, Mouse0, Mouse1, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // By name: "1" to "5" are the number keys.
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>("Alpha" + name));

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        // Set by the host between frames; a press lasts one frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (!down)
                held.Remove(key);
            else if (held.Add(key))
                pressed.Add(key);
        }
    }

    public static class Application
    {
        // Set once a script quits; the host then ends play.
        public static bool quit;

        public static void Quit() => quit = true;
    }

    public static class Debug
    {
        // Draws nothing.
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public class Terrain : Component
    {
        public TerrainData terrainData;
    }

    public class TerrainData : Object
    {
        public Vector3 size;
        public int heightmapWidth, heightmapHeight;
        float[,,] alphamaps;

        public int alphamapWidth => alphamaps.GetLength(1);
        public int alphamapHeight => alphamaps.GetLength(0);

        // Weights as [y, x, layer].
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            float[,,] map = new float[height, width, alphamaps.GetLength(2)];
            for (int i = 0; i < height; i++)
                for (int j = 0; j < width; j++)
                    for (int layer = 0; layer < map.GetLength(2); layer++)
                        map[i, j, layer] = alphamaps[y + i, x + j, layer];
            return map;
        }

        // The first map set gives the alphamap its size and layers.
        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            alphamaps ??= new float[map.GetLength(0), map.GetLength(1), map.GetLength(2)];
            for (int i = 0; i < map.GetLength(0); i++)
                for (int j = 0; j < map.GetLength(1); j++)
                    for (int layer = 0; layer < map.GetLength(2); layer++)
                        alphamaps[y + i, x + j, layer] = map[i, j, layer];
        }
    }
}
