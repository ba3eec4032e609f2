// Stand-in for the Unity engine's UnityEngine API: a plain, single-threaded replacement with only the
// members that the game's scripts, the start (example/) and the tests call. The frames, scenes and
// lifecycle behind it are run by EngineHost.Engine (stubs/Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using EngineHost;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object, or a component made with new and on no
    /// object, compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        static bool Dead(Object o)
        {
            return o is null || o.destroyed || o is Component c && c.gameObject is null;
        }

        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !Dead(o);
        }

        /// <summary>
        /// The first component of type T on an active object, enabled or not.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)Engine.FindObjectOfType(typeof(T));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Any object is marked kept here, child or not; Unity keeps only root objects and
            // warns for the others.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.kept = true;
        }

        public static void DestroyImmediate(Object target)
        {
            // A component passed here takes its whole GameObject with it; Unity's DestroyImmediate
            // removes only that component.
            Engine.Destroy(target as GameObject ?? (target as Component)?.gameObject);
        }
    }

    /// <summary>
    /// An object of a scene: a name, a tag, an active flag and its components, the first a Transform.
    /// </summary>
    public class GameObject : Object
    {
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            // Turning an object off calls no OnDisable here, unlike Unity, which calls it on the
            // object's enabled behaviours.
            if (activeInHierarchy)
            {
                Engine.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Components of type T on this object and its descendants that are active.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object, with the value where the
        /// method takes one.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Call(behaviour, methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            // A name with a slash is compared whole here, while Unity's Find reads a slash as a
            // path down the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Place in the hierarchy, position and rotation. Positions are kept as given, without parent
    /// offsets.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void Rotate(Vector3 eulers)
        {
            // Euler angles are simply added, which matches Unity's Rotate only for a turn about
            // one axis; Unity composes the turn with the current rotation in local space.
            rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled; enabling it again calls OnEnable.
    /// </summary>
    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                bool wasEnabled = isEnabled;
                isEnabled = value;
                // Setting false calls no OnDisable here, while Unity calls it on an active,
                // enabled behaviour.
                if (value && !wasEnabled && awoken && gameObject.activeInHierarchy)
                {
                    Engine.Call(this, "OnEnable", null);
                }
            }
        }
    }

    /// <summary>
    /// Base of the game's scripts: the engine calls their Awake, OnEnable, Start, Update and
    /// OnAnimatorIK by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopAllCoroutines(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime
        {
            get { return Engine.FrameSeconds * timeScale; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message?.ToString() ?? "Null");
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return Engine.Platform; }
        }

        public static void OpenURL(string url)
        {
            // Only prints the address; Unity opens it.
            Engine.Print("OpenURL " + url);
        }

        public static void Quit()
        {
            // Only prints and raises a flag for the host to read; Unity ends the running player.
            Engine.Print("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // An axis that was never set reads 0 here; Unity throws an ArgumentException for an
            // axis not set up in its Input Manager.
            return Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            return Engine.Prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Engine.Prefs[key] = value;
            Engine.PrefsChanged?.Invoke();
        }
    }

    /// <summary>
    /// JSON of an object's public fields, written and read by System.Text.Json.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written and read here as well as fields, unlike Unity's
        /// JsonUtility, which handles only serialized fields.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
        }
    }

    /// <summary>
    /// A rotation held as Euler angles in degrees, each kept within 0 to 360 as Unity reports them.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        public override string ToString()
        {
            return eulerAngles.ToString();
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1); }
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                // Disabled Camera components count here; Unity's Camera.main takes only an enabled
                // camera.
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Plays nothing aloud; it remembers each clip it was asked to play.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            played.Add(oneShot);
        }
    }

    /// <summary>
    /// Remembers the names of the animations it was asked to play.
    /// </summary>
    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>();

        public void Play(string animationName)
        {
            played.Add(animationName);
        }
    }

    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    /// <summary>
    /// Remembers the IK weights and targets set for each goal, and the look-at weight and position.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, float> rotationWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> positions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly Dictionary<AvatarIKGoal, Quaternion> rotations = new Dictionary<AvatarIKGoal, Quaternion>();
        public float lookAtWeight;
        public Vector3 lookAtPosition;

        public void SetLookAtWeight(float weight)
        {
            lookAtWeight = weight;
        }

        public void SetLookAtPosition(Vector3 lookAt)
        {
            lookAtPosition = lookAt;
        }

        public void SetIKPositionWeight(AvatarIKGoal goal, float value)
        {
            positionWeights[goal] = value;
        }

        public void SetIKRotationWeight(AvatarIKGoal goal, float value)
        {
            rotationWeights[goal] = value;
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
        {
            positions[goal] = goalPosition;
        }

        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation)
        {
            rotations[goal] = goalRotation;
        }

        public float GetIKPositionWeight(AvatarIKGoal goal)
        {
            return positionWeights.GetValueOrDefault(goal);
        }

        public float GetIKRotationWeight(AvatarIKGoal goal)
        {
            return rotationWeights.GetValueOrDefault(goal);
        }

        public Vector3 GetIKPosition(AvatarIKGoal goal)
        {
            return positions.GetValueOrDefault(goal);
        }

        public Quaternion GetIKRotation(AvatarIKGoal goal)
        {
            return rotations.GetValueOrDefault(goal);
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    /// <summary>
    /// Each renderer makes its own Material when first asked for it.
    /// </summary>
    public class MeshRenderer : Component
    {
        Material own;

        public Material material
        {
            // The new Material is blank, with no texture, where Unity's renderer.material starts
            // as a copy of the shared material.
            get { return own ??= new Material(); }
        }
    }
}
