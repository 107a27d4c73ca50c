// Stand-in for the Unity engine (UnityEngine): objects, components and the frame loop, with only
// the members the project calls. It is not Unity; Engine does the engine's part of running frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.scene.Where(go => go.activeSelf)
                .SelectMany(go => new Object[] { go }.Concat(go.components)).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// Unlike in Unity, a new object here gets no Transform and starts with no components at
        /// all.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type type)
        {
            var component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (active)
                component.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            foreach (var component in components.ToArray())
            {
                if (value)
                    component.Wake();
                else if (component is Behaviour behaviour && behaviour.enabled)
                    behaviour.Disable();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        bool awake;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            if (this is Behaviour behaviour && behaviour.enabled)
                Call("OnEnable");
        }

        internal void Call(string method)
        {
            var info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            try
            {
                info?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by a message reaches the caller here, while Unity would log
                // it and carry on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (gameObject.activeSelf)
                    Call(value ? "OnEnable" : "OnDisable");
            }
        }

        internal virtual void Disable()
        {
            Call("OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

        public void StartCoroutine(IEnumerator routine)
        {
            Step(routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Invoked(methodName, time));
        }

        IEnumerator Invoked(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                var wait = routine.Current as WaitForSeconds;
                coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, wait == null ? 0 : wait.seconds));
            }
        }

        internal void RunCoroutines()
        {
            var waiting = coroutines;
            coroutines = new List<KeyValuePair<IEnumerator, float>>();
            foreach (var pair in waiting)
            {
                float left = pair.Value - Time.deltaTime;
                if (left > 0.0001f)
                    coroutines.Add(new KeyValuePair<IEnumerator, float>(pair.Key, left));
                else
                    Step(pair.Key);
            }
        }

        internal override void Disable()
        {
            // A deactivated object stops its coroutines, as in Unity.
            coroutines.Clear();
            base.Disable();
        }
    }

    public class HideInInspector : System.Attribute
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Mouse0
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    /// <summary>The engine's part: loads the scene, runs frames and presses keys.</summary>
    public static class Engine
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>
        /// Each frame calls only Start, coroutines and LateUpdate. Unity also calls Update,
        /// FixedUpdate and its other per-frame messages.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Input.down = pressed;
            pressed = new HashSet<KeyCode>();
            var live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in live.Where(b => b.gameObject.activeSelf))
                behaviour.RunCoroutines();
            foreach (var behaviour in live.Where(b => b.gameObject.activeSelf && b.enabled))
                behaviour.Call("LateUpdate");
            Input.down.Clear();
        }

        /// <summary>Unloads the scene, disabling and dropping every object, and makes the named one active;
        /// the caller then builds its objects.</summary>
        public static void LoadScene(string name, int buildIndex)
        {
            // Objects are only deactivated, so OnDisable runs but OnDestroy never does, unlike
            // when Unity unloads a scene.
            foreach (var gameObject in GameObject.scene.ToArray())
                gameObject.SetActive(false);
            GameObject.scene.Clear();
            SceneManagement.SceneManager.active = new SceneManagement.Scene { name = name, buildIndex = buildIndex };
        }
    }
}
