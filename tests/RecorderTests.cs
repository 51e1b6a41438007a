/*
 * Checks the WAV recorder. Host.Record feeds samples through the Output component and returns what
 * was written. Files go to Host.Data as numbered RecordN.wav, and the PathWidget label shows the
 * last saved path.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RecorderTests
{
    static string Label() { return Host.Get<UILabel>("PathWidget/0/Label").text; }

    [Fact]
    public void StartAndSaveWriteTheOutputWithItsHeaderAndShowThePath()
    {
        Host.Open();
        float[] input = Enumerable.Range(0, 2048).Select(i => (float)Math.Sin(i / 10.0) / 2).ToArray();
        float[] recorded = Host.Record(input);
        string file = Path.Combine(Host.Data, "Record0.wav");
        byte[] b = File.ReadAllBytes(file);
        Assert.Equal("RIFFWAVEfmt data", string.Concat(new[] { 0, 8, 12, 36 }.Select(i => System.Text.Encoding.ASCII.GetString(b, i, 4))));
        // In the 44-byte header, the RIFF size is the file length minus 8 and the fmt size is 16.
        // The rate is 44100 Hz at 176400 bytes per second, and the data holds 2048·4 bytes, one
        // 4-byte block per input sample.
        Assert.Equal(new[] { 44 + 2048 * 4 - 8, 16, 44100, 176400, 2048 * 4 }, new[] { 4, 16, 24, 28, 40 }.Select(i => BitConverter.ToInt32(b, i)));
        Assert.Equal(new short[] { 1, 2, 4, 16 }, new[] { 20, 22, 32, 34 }.Select(i => BitConverter.ToInt16(b, i)));
        // The 0.001 tolerance allows for 16-bit quantisation in the round trip.
        for (int i = 0; i < input.Length; i++) Assert.Equal(input[i], recorded[i], 0.001f);
        Assert.Equal(file, Label());
        Host.Run("click RecButton");
        Assert.Equal(0, Program.Find("PathWidget").transform.childCount);
        Assert.Equal("rec_on", Host.Get<UISprite>("RecButton/Background").spriteName);
        Host.Run("click StopButton");
        Assert.Equal(Path.Combine(Host.Data, "Record1.wav"), Label());
        Assert.Equal("b_round_rec0", Host.Get<UISprite>("RecButton/Background").spriteName);
        Host.Get<Core_RecToWAW>("Output").V_mnog = 2f;
        // V_mnog scales the samples, so ±0.9 becomes ±1.8 and is expected to be clamped to ±1.
        Assert.Equal(new[] { 1f, -1f }, Host.Record(new[] { 0.9f, -0.9f }).Take(2));
    }

    [Fact]
    public void TheCounterSurvivesARestart()
    {
        Host.Open();
        Host.Record(new float[10]);
        // keepData reopens without clearing the folder, so the next file must be Record1 rather
        // than overwrite Record0.
        Host.Open(keepData: true);
        Host.Record(new float[10]);
        Assert.True(File.Exists(Path.Combine(Host.Data, "Record1.wav")));
        Assert.Equal(2, Directory.GetFiles(Host.Data, "Record*.wav").Length);
    }

    [Fact]
    public void RecordingStopsAfterMaxTimeLengthAndStopWhileIdleDoesNothing()
    {
        Host.Open(change: () => Program.Find("Output").GetComponent<Core_RecToWAW>().Max_time_length = 1f);
        Assert.Equal("", Host.Run("click StopButton"));
        Assert.Empty(Directory.GetFiles(Host.Data, "*.wav"));
        // With a one-second limit the recording is still running at 0.9 s, so no path is shown
        // yet, and it has saved itself by 1.1 s. No samples were fed, so only the 44-byte header
        // is written.
        Host.Run("click RecButton", "wait 0.9");
        Assert.Equal(0, Program.Find("PathWidget").transform.childCount);
        Host.Run("wait 0.2");
        Assert.Equal(Path.Combine(Host.Data, "Record0.wav"), Label());
        Assert.Equal(44, new FileInfo(Path.Combine(Host.Data, "Record0.wav")).Length);
    }
}
