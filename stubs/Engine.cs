// Stand-in for the Unity engine, which is not rebuilt: objects, components, their messages,
// coroutines, frames and scene loading, only as far as the game's scripts use them. It draws
// nothing. Engine is the stand-in's own entry for the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool gone;

        internal virtual bool IsGone { get { return gone; } }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// A destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsGone;
            bool bNull = b is null || b.IsGone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<RectTransform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(component);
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

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            active = value;
            Engine.Changed(this, before);
        }

        /// <summary>
        /// Finds active objects only.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        internal override bool IsGone { get { return gameObject.gone; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Refresh(); }
        }

        /// <summary>
        /// Sends OnEnable or OnDisable when the behaviour starts or stops taking part in the frames.
        /// </summary>
        internal void Refresh()
        {
            bool on = awoken && isEnabled && !gameObject.gone && gameObject.activeInHierarchy;
            if (on != live)
            {
                live = on;
                Engine.Send(this, on ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield; the frames resume it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.Step(coroutine, false);
            return coroutine;
        }
    }

    /// <summary>
    /// Every transform is a RectTransform. Positions are kept as they are set: children do not
    /// follow their parent.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                bool before = gameObject.activeInHierarchy;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                Engine.Changed(gameObject, before);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting { get { return predicate(); } }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// Stand-in only: what Unity's player loop does, for the host and the tests.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static List<Action> later = new List<Action>();

        /// <summary>
        /// In place of a scene file: build creates the scene's objects.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// Finds an object by name, inactive ones too, as a scene's button events reach them.
        /// </summary>
        public static GameObject FindAny(string name)
        {
            return objects.FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// Each frame: what came in from the stand-in services, Start, Update, the coroutines, the
        /// end of the frame, then the objects destroyed during it.
        /// </summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; ++i)
            {
                Time.Tick();
                List<Action> due = later;
                later = new List<Action>();
                foreach (Action action in due)
                {
                    Guard(action);
                }
                Behaviour[] behaviours = objects.SelectMany(o => o.GetComponents<Behaviour>()).ToArray();
                foreach (Behaviour behaviour in behaviours.Where(b => b.live && !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                foreach (Behaviour behaviour in behaviours.Where(b => b.live && b.started))
                {
                    Send(behaviour, "Update");
                }
                Resume(false);
                Resume(true);
                foreach (GameObject go in destroyQueue.ToArray())
                {
                    destroyQueue.Remove(go);
                    DestroyNow(go);
                }
            }
        }

        /// <summary>
        /// Destroys every object and forgets the scenes, the services' state and the time scale.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            destroyQueue.Clear();
            later.Clear();
            scenes.Clear();
            Time.timeScale = 1;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.instance = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.closeEarly = false;
        }

        /// <summary>
        /// Runs the action at the start of the next frame, as an answer over a network would come.
        /// </summary>
        internal static void Later(Action action)
        {
            later.Add(action);
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Send(Behaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            try
            {
                if (method.Invoke(behaviour, args) is IEnumerator routine)
                {
                    ((MonoBehaviour)behaviour).StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// Awake once, when the component is first active in the hierarchy, then OnEnable or
        /// OnDisable as its state changed.
        /// </summary>
        internal static void Wake(Component component)
        {
            if (component is Behaviour behaviour)
            {
                if (!behaviour.awoken && component.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                behaviour.Refresh();
            }
        }

        /// <summary>
        /// Called when go's activeSelf or parent changed: sends the messages of the objects whose
        /// activeInHierarchy changed with it, children included.
        /// </summary>
        internal static void Changed(GameObject go, bool before)
        {
            if (before == go.activeInHierarchy)
            {
                return;
            }
            if (!go.activeInHierarchy)
            {
                coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, go));
            }
            foreach (Component component in go.components.ToArray())
            {
                Wake(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Changed(child.gameObject, before);
                }
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.gone)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            go.gone = true;
            coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, go));
            foreach (Behaviour behaviour in go.GetComponents<Behaviour>())
            {
                behaviour.Refresh();
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            Transform parent = go.transform.parent;
            if (!(parent is null))
            {
                parent.children.Remove(go.transform);
            }
            objects.Remove(go);
        }

        /// <summary>
        /// Runs the coroutine to its next yield. With check, it first waits out what it yielded.
        /// </summary>
        internal static void Step(Coroutine coroutine, bool check)
        {
            bool more;
            try
            {
                if (check && coroutine.wait is CustomYieldInstruction instruction && instruction.keepWaiting)
                {
                    return;
                }
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            coroutines.Remove(coroutine);
            if (more && coroutine.owner.gameObject.activeInHierarchy && !coroutine.owner.gameObject.gone)
            {
                coroutine.wait = coroutine.routine.Current;
                coroutine.frame = Time.frameCount;
                coroutines.Add(coroutine);
            }
        }

        /// <summary>
        /// A yield of null or of a CustomYieldInstruction resumes from the next frame on; a
        /// WaitForEndOfFrame at the end of the frame.
        /// </summary>
        private static void Resume(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                bool atEnd = coroutine.wait is WaitForEndOfFrame;
                if (coroutines.Contains(coroutine) && atEnd == endOfFrame && (atEnd || coroutine.frame < Time.frameCount))
                {
                    Step(coroutine, true);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene through the
        /// builder the host registered for it, then sends OnLevelWasLoaded to the kept objects.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            int index = Engine.scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Engine.DestroyNow(go);
                }
            }
            GameObject[] kept = Engine.objects.ToArray();
            activeScene = new Scene { name = sceneName };
            Engine.scenes[index].Value();
            foreach (Behaviour behaviour in kept.SelectMany(o => o.GetComponents<Behaviour>()))
            {
                if (behaviour.live)
                {
                    Engine.Send(behaviour, "OnLevelWasLoaded", index);
                }
            }
        }
    }
}
