using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the example's scene in a fresh data folder and drives it with the example's commands.
/// </summary>
static class Host
{
    public static string Data;

    public static string Open(int width = 1280, int height = 720, Action change = null, bool keepData = false)
    {
        if (!keepData) {
            if (Data != null) Directory.Delete(Data, true);
            Data = Directory.CreateTempSubdirectory("mixer").FullName;
        }
        Program.Build(Data, width, height);
        if (change != null) change();
        return Program.Start();
    }

    public static string Run(params string[] commands) { return string.Concat(commands.Select(Program.Run)); }

    public static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }

    public static string Show(string name) { return Program.Show(Program.Find(name)); }

    // A stereo 16-bit WAV of the given left samples (right silent).
    public static string Wav(float[] left)
    {
        string file = Path.Combine(Data, "input" + left.Length + ".wav");
        using (BinaryWriter w = new BinaryWriter(File.Create(file))) {
            w.Write("RIFF".ToCharArray()); w.Write(36 + left.Length * 4); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(176400); w.Write((short)4); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(left.Length * 4);
            foreach (float s in left) { w.Write((short)(s * 32767)); w.Write((short)0); }
        }
        return file;
    }

    // Records the audio output while the file plays; the left channel of the saved recording.
    public static float[] Record(float[] left)
    {
        int n = Directory.GetFiles(Data, "Record*.wav").Length;
        Run("click RecButton", "audio Output " + Wav(left), "click RecButton");
        byte[] bytes = File.ReadAllBytes(Path.Combine(Data, "Record" + n + ".wav"));
        return Enumerable.Range(0, (bytes.Length - 44) / 4).Select(i => BitConverter.ToInt16(bytes, 44 + 4 * i) / 32767f).ToArray();
    }

    public static float[] Impulse(int frames)
    {
        float[] samples = new float[frames];
        samples[0] = 0.5f;
        return samples;
    }
}
