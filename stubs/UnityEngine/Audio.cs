// Stand-in of the Unity engine (not Unity's code): audio sources and clips, the audio settings,
// WWW for local files and Resources. The audio device only logs what it plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum AudioType { MPEG, WAV }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;

        /// <summary>
        /// Here it only writes a log line, or an error for a null clip; Unity's PlayOneShot plays
        /// the clip through the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) Debug.LogError("PlayOneShot was called with a null AudioClip");
            else Debug.Log("play " + clip.name + " on " + gameObject.name);
        }
    }

    public class AudioClip : Object
    {
        public int samples, channels, frequency;
        float[] data;

        public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] target, int offsetSamples)
        {
            Array.Copy(data, offsetSamples * channels, target, 0, Math.Min(target.Length, data.Length - offsetSamples * channels));
            return true;
        }

        // 16-bit PCM WAV, read chunk by chunk; null where the bytes are not such a file.
        internal static AudioClip FromWav(byte[] bytes, string name)
        {
            if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF") return null;
            int channels = 0, frequency = 0;
            for (int pos = 12; pos + 8 <= bytes.Length; pos += 8 + BitConverter.ToInt32(bytes, pos + 4)) {
                string id = Encoding.ASCII.GetString(bytes, pos, 4);
                if (id == "fmt ") {
                    channels = BitConverter.ToInt16(bytes, pos + 10);
                    frequency = BitConverter.ToInt32(bytes, pos + 12);
                } else if (id == "data" && channels > 0) {
                    int count = Math.Min(BitConverter.ToInt32(bytes, pos + 4), bytes.Length - pos - 8) / 2;
                    AudioClip clip = Create(name, count / channels, channels, frequency, false);
                    for (int i = 0; i < count; i++) clip.data[i] = BitConverter.ToInt16(bytes, pos + 8 + 2 * i) / 32768f;
                    return clip;
                }
            }
            return null;
        }

        internal static AudioClip FromMp3(byte[] bytes)
        {
            using (NLayer.MpegFile mpeg = new NLayer.MpegFile(new MemoryStream(bytes))) {
                List<float> all = new List<float>();
                float[] buffer = new float[4096];
                int read;
                while ((read = mpeg.ReadSamples(buffer, 0, buffer.Length)) > 0) all.AddRange(new ArraySegment<float>(buffer, 0, read));
                AudioClip clip = Create("", all.Count / mpeg.Channels, mpeg.Channels, mpeg.SampleRate, false);
                all.CopyTo(clip.data);
                return clip;
            }
        }
    }

    public static class AudioSettings
    {
        public static int outputSampleRate = 44100;

        /// <summary>
        /// Gives fixed values in this stub; Unity reports the buffer size that the audio device is
        /// set to.
        /// </summary>
        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers)
        {
            bufferLength = 1024;
            numBuffers = 4;
        }
    }

    // Reads a "file://" URL at once; any other form, or a missing file, sets error.
    public class WWW
    {
        public string error;
        public float progress = 1f;
        byte[] bytes;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : null;
            if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "Couldn't open " + url;
        }

        /// <summary>
        /// The threeD and stream arguments are ignored here, and only MPEG and WAV are decoded.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            return audioType == AudioType.MPEG ? AudioClip.FromMp3(bytes) : AudioClip.FromWav(bytes, "");
        }
    }

    public static class Resources
    {
        // The clip of Resources/<path>.wav under the data folder, named after the file.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".wav");
            return File.Exists(file) ? AudioClip.FromWav(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file)) : null;
        }

        /// <summary>
        /// Does nothing in this stub; Unity frees assets that nothing refers to.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
