// Stand-in for the Unity engine, which can't be had here: only the members that the game and its host
// (the example program and the tests) call, doing plainly what Unity does for them. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        /// <summary>
        /// Destroys at once, not at the end of the frame as Unity does. It also always takes the
        /// whole GameObject, even when handed a component, where Unity would remove only that
        /// component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((obj as GameObject) ?? ((Component)obj).gameObject).destroy();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).transform.root.gameObject.kept = true;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            all.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy != was)
                activation(!was);
        }

        void activation(bool on)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (on)
                    behaviour.activate();
                else if (behaviour.enabled && behaviour.awoken)
                    behaviour.send("OnDisable");
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.active)
                    child.gameObject.activation(on);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
                behaviour.activate();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            // Matches by name only, while Unity's Find also treats a name containing slashes as a
            // path through the hierarchy.
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// A method that no behaviour has is silently skipped here, while Unity's SendMessage, with
        /// its default RequireReceiver option, logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.send(methodName, value);
        }

        internal void destroy()
        {
            if (destroyed)
                return;
            foreach (Transform child in transform.children.ToList())
                child.gameObject.destroy();
            bool on = activeInHierarchy;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (on && behaviour.enabled && behaviour.awoken)
                    behaviour.send("OnDisable");
                if (behaviour.awoken)
                    behaviour.send("OnDestroy");
            }
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            all.Remove(this);
            transform.SetParent(null, false);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value && awoken && gameObject.activeInHierarchy)
                    send(value ? "OnEnable" : "OnDisable");
                isEnabled = value;
            }
        }

        internal bool runnable { get { return !destroyed && isEnabled && awoken && gameObject.activeInHierarchy; } }

        internal void activate()
        {
            if (!awoken)
            {
                awoken = true;
                send("Awake");
            }
            if (isEnabled && !destroyed)
                send("OnEnable");
        }

        // Messages are found by name, private ones too, as Unity finds them.
        internal void send(string message, object value = null)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // An exception from a message is rethrown to whoever ran the frame, which ends
                // that frame, while Unity logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Call { owner = this, method = methodName, at = Host.now + time });
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(c => ReferenceEquals(c.owner, this) && c.method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Host.routines.Add(coroutine);
            Host.step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.routines.RemoveAll(c => c.routine == routine);
        }

        public void StopAllCoroutines()
        {
            Host.routines.RemoveAll(c => ReferenceEquals(c.owner, this));
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's part of the engine: runs frames as Unity's player loop would. Host-only.
    /// </summary>
    public static class Host
    {
        internal class Call
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
        }

        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static double now;
        internal static int frame;
        static double physicsTime;

        static IEnumerable<MonoBehaviour> behaviours()
        {
            return GameObject.all.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate and a physics step for each 0.02 s passed, Update,
        /// Invoke calls and coroutines that are due, then a scene load that was asked for.
        /// </summary>
        public static void Frame()
        {
            frame++;
            now += Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours())
            {
                if (behaviour.runnable && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.send("Start");
                }
            }
            while (physicsTime + Time.fixedDeltaTime <= now + 1e-6)
            {
                physicsTime += Time.fixedDeltaTime;
                foreach (MonoBehaviour behaviour in behaviours())
                    if (behaviour.runnable && behaviour.started)
                        behaviour.send("FixedUpdate");
                foreach (Rigidbody2D body in GameObject.all.ToList().Select(o => o.GetComponent<Rigidbody2D>()))
                    if (body != null && body.gameObject.activeInHierarchy)
                        body.step(Time.fixedDeltaTime);
            }
            foreach (MonoBehaviour behaviour in behaviours())
                if (behaviour.runnable && behaviour.started)
                    behaviour.send("Update");
            foreach (Call call in invokes.Where(c => c.at <= now + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed)
                    call.owner.send(call.method);
            }
            foreach (Coroutine coroutine in routines.ToList())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                    routines.Remove(coroutine);
                else if (routines.Contains(coroutine) && frame >= coroutine.resumeFrame && now + 1e-6 >= coroutine.resumeAt)
                    step(coroutine);
            }
            Input.endFrame();
            SceneManagement.SceneManager.load();
        }

        /// <summary>
        /// Runs frames for the given time in seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            double end = now + seconds - 1e-6;
            while (now < end)
                Frame();
        }

        /// <summary>
        /// A new run of the program: every object goes, and PlayerPrefs are read again from their file.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject o in GameObject.all.ToList())
                o.destroy();
            invokes.Clear();
            routines.Clear();
            SceneManagement.SceneManager.reset();
            Input.reset();
            PlayerPrefs.reload();
        }

        internal static void step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                routines.Remove(coroutine);
                return;
            }
            // Only WaitForSeconds delays by time. Any other yielded value, a nested Coroutine
            // included, resumes on the next frame, while Unity waits for a yielded Coroutine to
            // finish.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = wait == null ? 0 : now + wait.seconds;
            coroutine.resumeFrame = wait == null ? frame + 1 : 0;
        }
    }
}
