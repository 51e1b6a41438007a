using System;
using UnityEngine;

/// <summary>
/// Feedback delay line of up to maxSeconds: each echo is decay times the one before, and the
/// echoes join the input at the mix level.
/// </summary>
public class Delay : SoundEffect {

    float[] left, right;
    int position;
    int delaySamples = 1;
    float decay, mix;

    public Delay(float maxSeconds)
    {
        left = new float[Math.Max(1, (int)(maxSeconds * AudioSettings.outputSampleRate))];
        right = new float[left.Length];
    }

    /// <summary>
    /// The delay time as a fraction of maxSeconds; 0 gives one sample.
    /// </summary>
    public void SetDelay(float delay)
    {
        delaySamples = Math.Max(1, (int)(delay * left.Length));
    }

    public void SetDecay(float decay)
    {
        this.decay = decay;
    }

    public void SetMixLevel(float mix)
    {
        this.mix = mix;
    }

    protected override void Process(ref float l, ref float r)
    {
        int read = (position - delaySamples + left.Length) % left.Length;
        float echoL = left[read];
        float echoR = right[read];
        left[position] = l + echoL * decay;
        right[position] = r + echoR * decay;
        position = (position + 1) % left.Length;
        l += echoL * mix;
        r += echoR * mix;
    }
}
