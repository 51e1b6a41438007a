// Stand-in of the Unity engine (not Unity's code): the objects, components and messages that the
// scripts in src/ use, written from their calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The object leaves at the end of the frame.
        public static void Destroy(Object obj) { Engine.Destroy((GameObject)obj); }

        /// <summary>
        /// Only a GameObject can be copied here, because a component makes the cast throw; Unity's
        /// Instantiate also takes a component and copies its object.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original); }
    }

    public class GameObject : Object
    {
        internal bool active = true, asset, dying, dead;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only sets the flag in this stub; Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            component.name = name;
            components.Add(component);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Searches inactive objects as well in this stub; Unity's GetComponentInChildren without
        /// arguments returns components only from active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform) {
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Send(this, methodName, value == null ? new object[0] : new[] { value }) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        // Active objects of the scene only; prefabs are not seen.
        public static GameObject Find(string name)
        {
            return Engine.Scene().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal readonly List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();

        // Runs the routine up to its first yield now, and on in the frames after.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }

        public void StopAllCoroutines() { routines.Clear(); }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;

        public Transform parent {
            get { return mParent; }
            set {
                if (mParent != null) mParent.children.Remove(this);
                mParent = value;
                if (value != null) value.children.Add(this);
            }
        }

        /// <summary>
        /// Adds and subtracts only the parent's position in this stub; Unity's position also
        /// applies the parent's rotation and scale.
        /// </summary>
        public Vector3 position {
            get { return parent == null ? localPosition : Add(parent.position, localPosition, 1); }
            set { localPosition = parent == null ? value : Add(value, parent.position, -1); }
        }

        static Vector3 Add(Vector3 a, Vector3 b, float sign) { return new Vector3(a.x + sign * b.x, a.y + sign * b.y, a.z + sign * b.z); }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(child => child.gameObject.name == name); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal bool done;
        object waitingFor;
        float until;

        internal bool Ready()
        {
            Coroutine inner = waitingFor as Coroutine;
            return inner != null ? inner.done : Time.time >= until;
        }

        internal void Step()
        {
            try {
                done = !routine.MoveNext();
            } catch (Exception e) {
                done = true;
                Debug.LogError(e);
                return;
            }
            waitingFor = done ? null : routine.Current;
            WaitForSeconds wait = waitingFor as WaitForSeconds;
            until = wait != null ? Time.time + wait.seconds : Time.time;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
