/*
 * Tests the effects on the Output object by recording what it makes of a known input. Host.Record
 * plays a left-channel signal at 44100 Hz through Output and returns the left channel of the saved
 * recording, and each test compares it with the expected result. The effects are set with "send
 * Output <message>" commands, or for the equalizer through EffectRack's band fields followed by
 * setbands.
 */
using System;
using System.Linq;
using Xunit;

public class EffectTests
{
    [Fact]
    public void TheDelayEchoesAtItsTimeScaledByMixAndFeedback()
    {
        Host.Open();
        Host.Run("send Output SetDelayValue 1", "send Output ChngDelay true");
        float[] output = Host.Record(Host.Impulse(90000));
        // A 0.5 impulse stays 0.5 at sample 0 and echoes 44100 samples later, one second at 44100
        // Hz, at 0.25; the next echo is 0.175, 0.7 of the first. Each comparison holds to 3
        // decimal places.
        Assert.Equal(0.5f, output[0], 3);
        Assert.Equal(0.25f, output[44100], 3);
        Assert.Equal(0.175f, output[88200], 3);
        // An echo after 88200 would fall near 132300, beyond the 90000 frames recorded.
        Assert.Equal(3, output.Count(s => s != 0));
    }

    [Fact]
    public void DisabledEffectsAndMixZeroLeaveTheSamplesAsTheyAre()
    {
        Host.Open();
        float[] input = Enumerable.Range(0, 12000).Select(i => (float)Math.Sin(i / 7.0) / 2).ToArray();
        float[] plain = Host.Record(input);
        Host.Run("send Output ChngDelay true", "send Output SetDelayValue 0", "send Output ChngReverb true", "send Output SetReverbValue 0");
        Assert.Equal(plain, Host.Record(input));
        Host.Run("send Output SetDelayValue 1", "send Output ChngDelay false");
        Assert.Equal(plain, Host.Record(input));
    }

    [Fact]
    public void TheReverbLeavesADecayingTail()
    {
        Host.Open();
        Host.Run("send Output SetReverbValue 0.5", "send Output ChngReverb true");
        float[] output = Host.Record(Host.Impulse(8000));
        // The first 1322 samples after the impulse must be silent, so the reverb starts no earlier
        // than sample 1323, about 30 ms at 44100 Hz.
        Assert.All(output.Skip(1).Take(1322), s => Assert.Equal(0f, s));
        float early = output.Skip(1323).Take(1500).Sum(Math.Abs), late = output.Skip(2823).Take(1500).Sum(Math.Abs);
        Assert.True(early > late && late > 0);
    }

    [Fact]
    public void AnEqualizerBandCutsAtItsCentreAndIsFlatAtHalf()
    {
        Host.Open();
        float[] tone = Enumerable.Range(0, 20000).Select(i => (float)Math.Sin(2 * Math.PI * 480 * i / 44100) / 2).ToArray();
        float[] plain = Host.Record(tone);
        EffectRack rack = Host.Get<EffectRack>("Output");
        rack.eq_3 = 0f;
        Host.Run("send Output setbands");
        // A 480 Hz tone of amplitude 0.5 with band 3 at zero peaks at 0.11 to 0.14. Only samples
        // 10000 to 19000 are measured, which leaves the first part of the output out.
        float peak = Host.Record(tone).Skip(10000).Take(9000).Max();
        Assert.InRange(peak, 0.11f, 0.14f);
        rack.eq_3 = 0.5f;
        Host.Run("send Output setbands");
        Assert.Equal(plain, Host.Record(tone));
    }

    [Fact]
    public void PausingStopsTheProcessingAndResumingStartsIt()
    {
        Host.Open();
        Host.Run("send Output ChngDelay true", "send Output SetDelayValue 1", "pause");
        // Here the value must be exactly 0, with no tolerance, so while paused the echo at one
        // second is not added at all.
        Assert.Equal(0f, Host.Record(Host.Impulse(45000))[44100]);
        Host.Run("resume");
        Assert.Equal(0.25f, Host.Record(Host.Impulse(45000))[44100], 3);
    }
}
