using UnityEngine;

/// <summary>
/// Parallel feedback comb filters of 30 ms and up, a set for each channel; their average joins the
/// input at the mix level.
/// </summary>
public class Reverb : SoundEffect {

    // combs of the left channel at even indexes, of the right one at odd
    float[][] combs;
    int[] positions;
    float decay, mix;

    public Reverb(int combCount)
    {
        combs = new float[combCount * 2][];
        positions = new int[combCount * 2];
        for (int i = 0; i < combCount; i++) {
            int length = (int)(AudioSettings.outputSampleRate * (0.03f + 0.0041f * i));
            combs[2 * i] = new float[length];
            combs[2 * i + 1] = new float[length + 23];
        }
    }

    public void SetDecay(float decay)
    {
        this.decay = decay;
    }

    public void SetMixLevel(float mix)
    {
        this.mix = mix;
    }

    protected override void Process(ref float left, ref float right)
    {
        left = Comb(0, left);
        right = Comb(1, right);
    }

    float Comb(int channel, float x)
    {
        float sum = 0;
        for (int i = channel; i < combs.Length; i += 2) {
            float y = combs[i][positions[i]];
            combs[i][positions[i]] = x + y * decay;
            positions[i] = (positions[i] + 1) % combs[i].Length;
            sum += y;
        }
        return x + mix * sum * 2 / combs.Length;
    }
}
