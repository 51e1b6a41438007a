// Stand-in of the Unity engine (not Unity's code): the player loop that the host (example/, tests/)
// drives in place of Unity. It starts the scene that the host built, runs frames, presses keys,
// sends pause and resume, and hands blocks of audio to OnAudioFilterRead.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> dying = new List<GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Ends the scene that was running and resets the clock and the keys, before a new scene is built.
        public static void NewScene()
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            dying.Clear();
            Time.time = 0f;
            Input.down.Clear();
        }

        // Keeps a built object out of the scene as an asset: no messages reach it, Find does not see it.
        public static void Prefab(GameObject go) { go.asset = true; }

        // The objects of the scene that are alive, prefabs left out.
        public static IEnumerable<GameObject> Scene()
        {
            return objects.Where(go => !Root(go).asset).ToList();
        }

        static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }

        static List<MonoBehaviour> Live()
        {
            return Scene().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        // Awake on every component of the scene, then OnApplicationPause(false) as a phone sends it, then Start.
        public static void StartScene()
        {
            foreach (MonoBehaviour mb in Live()) Awake(mb);
            Pause(false);
            foreach (MonoBehaviour mb in Live()) Start(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken) {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        static void Start(MonoBehaviour mb)
        {
            if (mb.enabled && !mb.started) {
                mb.started = true;
                Call(mb, "Start");
            }
        }

        public static void Frame()
        {
            Time.deltaTime = 1f / 60f;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour mb in live) {
                Awake(mb);
                Start(mb);
            }
            foreach (MonoBehaviour mb in live) {
                if (mb.enabled) Call(mb, "Update");
            }
            foreach (MonoBehaviour mb in live) {
                foreach (KeyValuePair<float, string> due in mb.invokes.Where(i => i.Key <= Time.time).ToList()) {
                    mb.invokes.Remove(due);
                    Call(mb, due.Value);
                }
                foreach (Coroutine routine in mb.routines.ToList()) {
                    if (mb.routines.Contains(routine) && routine.Ready()) routine.Step();
                }
                mb.routines.RemoveAll(routine => routine.done);
            }
            Input.down.Clear();
            foreach (GameObject go in dying.ToList()) Kill(go);
            dying.Clear();
        }

        public static void Frames(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
        }

        // The key reads as pressed in the next frame.
        public static void PressKey(KeyCode key) { Input.down.Add(key); }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationPause", paused);
        }

        // The audio device hands one block of interleaved samples to the object's filters, in their order.
        public static void Audio(GameObject go, float[] data, int channels)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) {
                if (mb.enabled) Call(mb, "OnAudioFilterRead", data, channels);
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (!go.dying) {
                go.dying = true;
                dying.Add(go);
            }
        }

        static void Kill(GameObject go)
        {
            if (go.dead) return;
            foreach (Transform child in go.transform) Kill(child.gameObject);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>()) {
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            go.dead = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        // A live copy with its children and components; public and [SerializeField] fields are copied
        // as Unity's serializer does, delegates left out. The copy gets Awake at once.
        internal static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Clone(original, original.name + "(Clone)");
            foreach (MonoBehaviour mb in copy.GetComponentsInTree()) Awake(mb);
            return copy;
        }

        static IEnumerable<MonoBehaviour> GetComponentsInTree(this GameObject go)
        {
            return go.components.OfType<MonoBehaviour>().Concat(go.transform.children.SelectMany(child => child.gameObject.GetComponentsInTree())).ToList();
        }

        static GameObject Clone(GameObject original, string name)
        {
            GameObject copy = new GameObject(name) { active = original.active };
            foreach (Component component in original.components) {
                Component made = component is Transform ? copy.transform : (Component)Activator.CreateInstance(component.GetType());
                if (made != copy.transform) copy.Attach(made);
                for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                            f.SetValue(made, Copy(f.GetValue(component)));
                    }
                }
            }
            foreach (Transform child in original.transform) Clone(child.gameObject, child.gameObject.name).transform.parent = copy.transform;
            return copy;
        }

        static object Copy(object value)
        {
            if (value is Array) return ((Array)value).Clone();
            if (value is System.Collections.IList) return Activator.CreateInstance(value.GetType(), value);
            return value;
        }

        // SendMessage to every component of the object; false where none has the method.
        internal static bool Send(GameObject go, string methodName, object[] args)
        {
            bool found = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) found |= Call(mb, methodName, args);
            return found;
        }

        // A message is found by name on the class or its base classes, of any access, the most derived winning.
        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method)) {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                }
                methods[key] = method;
            }
            return method;
        }

        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo method = Method(mb.GetType(), name);
            if (method == null) return false;
            try {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }
}
