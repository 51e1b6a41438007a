/*
 * Runs the scene as a text-driven session: Main reads --data and --screen pairs, Build sets
 * culture, data folder and screen size and lays out Scene, and Start's log is printed. Each line
 * of standard input then goes to Run, which maps its first word to a touch, slider change,
 * message, key, pause, audio feed, wait or dump, and for most commands runs one Engine.Frame.
 * Capture redirects Console.Out around each step, so whatever is printed, including an exception's
 * message, comes back as the returned string. Build must come before Start, and Start before Run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the scene of Scene.Build. It reads commands from standard
/// input, one a line, runs one frame after each and prints what the engine logs.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "mixer");
        int width = 1280, height = 720;
        // Arguments are read as name-value pairs; an unknown name skips its value, and a trailing
        // name without a value is ignored. For example --screen 800x600 gives width 800 and height
        // 600.
        for (int i = 0; i + 1 < args.Length; i += 2) {
            if (args[i] == "--data") {
                data = args[i + 1];
            } else if (args[i] == "--screen") {
                string[] size = args[i + 1].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
        }
        Build(data, width, height);
        Console.Write(Start());
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
        return 0;
    }

    // Builds the scene; its objects may still be changed before Start.
    public static void Build(string data, int width, int height)
    {
        // Set before anything parses or prints, so float.Parse reads "0.5" and numbers print with
        // a point whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        Screen.width = width;
        Screen.height = height;
        Scene.Build();
    }

    public static string Start() { return Capture(Engine.StartScene); }

    public static string Run(string line)
    {
        // Empty entries are dropped, so runs of spaces don't shift the words, and a blank line
        // runs nothing, not even a frame.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        // A missing word such as w[1] or a failed parse throws inside the lambda; Capture turns it
        // into an Error line and the frame below is not run.
        return Capture(() => {
            switch (w[0]) {
                case "click": Touch(w[1], "OnClick", null); break;
                case "doubleclick": Touch(w[1], "OnDoubleClick", null); break;
                case "press": Touch(w[1], "OnPress", true); break;
                case "release": Touch(w[1], "OnPress", false); break;
                case "dragover": Touch(w[1], "OnDragOver", null); break;
                case "slide": Find(w[1]).GetComponent<UISlider>().value = float.Parse(w[2]); break;
                case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null); break;
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(w[1], true)); break;
                case "pause": Engine.Pause(true); break;
                case "resume": Engine.Pause(false); break;
                case "audio": Audio(Find(w[1]), w[2]); break;
                // wait and an unknown command return early, so they skip the single Engine.Frame
                // at the end.
                case "wait": Engine.Frames(float.Parse(w[1])); return;
                case "show": Console.Write(Show(Find(w[1]))); break;
                default: Console.WriteLine("unknown command: " + w[0]); return;
            }
            Engine.Frame();
        });
    }

    static string Capture(Action action)
    {
        // The old writer is restored in finally, so a throwing action still leaves Console.Out as
        // it was.
        TextWriter console = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try {
            action();
        } catch (Exception e) {
            Console.WriteLine("Error: " + e.Message);
        } finally {
            Console.SetOut(console);
        }
        return text.ToString();
    }

    // An object's name, or a path such as Grid/3 where a number picks a child by its index.
    public static GameObject Find(string path)
    {
        // The first part picks the first object in Engine.Scene() with that name; each later part
        // is a child index if it parses as an int, otherwise a child name. So Piano/House1/3 is
        // the key named "15", since keys 12..23 sit at indexes 0..11 of House1.
        string[] parts = path.Split('/');
        GameObject go = Engine.Scene().FirstOrDefault(o => o.name == parts[0]);
        if (go == null) throw new ArgumentException("no object " + parts[0]);
        int index;
        foreach (string part in parts.Skip(1)) {
            go = (int.TryParse(part, out index) ? go.transform.GetChild(index) : go.transform.FindChild(part)).gameObject;
        }
        return go;
    }

    // As NGUI's camera sends a touch: none reaches an inactive object or a disabled button.
    static void Touch(string name, string message, object arg)
    {
        GameObject go = Find(name);
        UIButton button = go.GetComponent<UIButton>();
        // activeInHierarchy also checks the parents; DontRequireReceiver lets an object with no
        // handler take the message without an error.
        if (go.activeInHierarchy && (button == null || button.isEnabled)) {
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    static object Arg(string text)
    {
        bool flag;
        float number;
        // Bool first, then float, then the text itself: "true" gives a bool and "3" a float 3,
        // never an int.
        if (bool.TryParse(text, out flag)) return flag;
        if (float.TryParse(text, out number)) return number;
        return text;
    }

    // The audio device: the file's frames, as stereo, in blocks of the DSP buffer size.
    static void Audio(GameObject go, string file)
    {
        AudioClip clip = new WWW("file://" + Path.GetFullPath(file)).GetAudioClip(false, false, AudioType.WAV);
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        int size, count;
        AudioSettings.GetDSPBufferSize(out size, out count);
        // A clip of 1000 frames with a DSP size of 256 gives four blocks; the last holds 232
        // frames and 24 zero frames of padding.
        for (int start = 0; start < clip.samples; start += size) {
            float[] block = new float[size * 2];
            for (int i = 0; i < size && start + i < clip.samples; i++) {
                // Left takes the first channel and right the last, so a mono file feeds the same
                // sample to both.
                block[2 * i] = samples[(start + i) * clip.channels];
                block[2 * i + 1] = samples[(start + i) * clip.channels + clip.channels - 1];
            }
            Engine.Audio(go, block, 2);
        }
    }

    // Active or not, the local position, each component with its fields, and the children.
    public static string Show(GameObject go)
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine(go.name + " active=" + go.activeSelf + " position=" + go.transform.localPosition);
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform))) {
            text.AppendLine("  " + c.GetType().Name + (c is Behaviour ? " enabled=" + ((Behaviour)c).enabled : ""));
            // Walks from the component's own type up its bases, stopping at the Unity base
            // classes; DeclaredOnly lists each field once, at the level that declares it, so a
            // UIButton shows its own fields, then UIButtonColor's.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    // Names beginning with '<' can't be declared in C# source, so only fields
                    // written in the scripts are listed.
                    if (!f.Name.StartsWith("<")) text.AppendLine("    " + f.Name + " = " + Value(f.GetValue(c)));
                }
            }
        }
        text.AppendLine("  children: " + string.Join(", ", go.transform.Cast<Transform>().Select(child => child.gameObject.name)));
        return text.ToString();
    }

    static string Value(object value)
    {
        if (value == null) return "null";
        if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
        // Checked before IEnumerable because a string is also a sequence of chars.
        if (value is string) return (string)value;
        if (value is System.Collections.IEnumerable) {
            object[] items = ((System.Collections.IEnumerable)value).Cast<object>().ToArray();
            // At most 12 items, each formatted by Value in turn; a list of 20 prints its first 12
            // then ", ... 20 in all".
            return "[" + string.Join(", ", items.Take(12).Select(Value)) + (items.Length > 12 ? ", ... " + items.Length + " in all" : "") + "]";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
