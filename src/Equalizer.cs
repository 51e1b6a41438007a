using System;
using UnityEngine;

/// <summary>
/// Graphic equalizer: one peaking filter a band, centres an octave apart from 60 Hz up. Level 0.5
/// leaves a band as it is (and out of the chain), 0 cuts it by 12 dB, 1 boosts it by 12 dB.
/// </summary>
public class Equalizer : SoundEffect {

    float[] levels;
    // b0, b1, b2, a1, a2 of each band
    double[,] coef;
    // last two inputs and outputs of each band and channel
    double[,] state;

    public Equalizer(int bands)
    {
        levels = new float[bands];
        coef = new double[bands, 5];
        state = new double[bands * 2, 4];
        for (int i = 0; i < bands; i++) {
            levels[i] = 0.5f;
        }
    }

    public void SetBandLevel(int band, float level)
    {
        levels[band] = level;
        double w = 2 * Math.PI * 60 * Math.Pow(2, band) / AudioSettings.outputSampleRate;
        double gain = Math.Pow(10, (level - 0.5) * 24 / 40);
        double alpha = Math.Sin(w) / (2 * Math.Sqrt(2));
        double a0 = 1 + alpha / gain;
        coef[band, 0] = ((1 + alpha * gain) / a0);
        coef[band, 1] = (-2 * Math.Cos(w) / a0);
        coef[band, 2] = ((1 - alpha * gain) / a0);
        coef[band, 3] = coef[band, 1];
        coef[band, 4] = ((1 - alpha / gain) / a0);
    }

    protected override void Process(ref float left, ref float right)
    {
        for (int band = 0; band < levels.Length; band++) {
            if (levels[band] != 0.5f) {
                left = Filter(band, 0, left);
                right = Filter(band, 1, right);
            }
        }
    }

    float Filter(int band, int channel, float x)
    {
        int s = band * 2 + channel;
        double y = coef[band, 0] * x + coef[band, 1] * state[s, 0] + coef[band, 2] * state[s, 1]
                  - coef[band, 3] * state[s, 2] - coef[band, 4] * state[s, 3];
        state[s, 1] = state[s, 0];
        state[s, 0] = x;
        state[s, 3] = state[s, 2];
        state[s, 2] = y;
        return (float)y;
    }
}
