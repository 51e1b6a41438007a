/*
 * Checks the mixer controls. The crossfader and volume sliders set the AudioSource volumes of the
 * two players, the tilt switch toggles, and slider handle sizes depend on the screen size passed
 * to Host.Open. Volumes start from the slider default of 0.5.
 */
using System;
using UnityEngine;
using Xunit;

public class MixerTests
{
    static float Volume(string player) { return Host.Get<AudioSource>(player).volume; }

    [Fact]
    public void CrossfaderFollowsTheLogCurveAndADoubleClickCentresIt()
    {
        Host.Open();
        Host.Run("slide CrossFader 0.95", "wait 0.6");
        Assert.Equal(0.95f, Host.Get<UIScrollBar>("CrossFader").value);
        // Expected gain of the quieter side: at 0.25 the right player gets log2(1 + 2·0.25) =
        // log2(1.5) ≈ 0.585, times the 0.5 slider volume ≈ 0.292, while the nearer side keeps the
        // full 0.5.
        float side = (float)Math.Log(1.5, 2) * 0.5f;
        Host.Run("slide CrossFader 0.25");
        Assert.Equal(0.5f, Volume("PlayerLeft"), 4);
        Assert.Equal(side, Volume("PlayerRight"), 4);
        Host.Run("slide CrossFader 0.75");
        Assert.Equal(side, Volume("PlayerLeft"), 4);
        Assert.Equal(0.5f, Volume("PlayerRight"), 4);
        // At either end the far side reaches log2(1) = 0, so it is fully muted.
        Host.Run("slide CrossFader 0");
        Assert.Equal(0f, Volume("PlayerRight"), 4);
        Host.Run("slide CrossFader 1");
        Assert.Equal(0f, Volume("PlayerLeft"), 4);
        // Double-clicking recentres the fader to 0.5, where each player plays at its own slider
        // volume, 0.8 on the left.
        Host.Run("slide left_vol 0.8", "doubleclick CrossFader");
        Assert.Equal(0.5f, Host.Get<UIScrollBar>("CrossFader").value);
        Assert.Equal(0.8f, Volume("PlayerLeft"), 4);
        Assert.Equal(0.5f, Volume("PlayerRight"), 4);
    }

    [Fact]
    public void VolumeSliderStartsAtHalfAndSetsItsPlayer()
    {
        Host.Open();
        Assert.Equal(0.5f, Volume("PlayerRight"));
        Host.Run("slide right_vol 0.3");
        Assert.Equal(0.3f, Volume("PlayerRight"));
        Assert.Equal(0.5f, Volume("PlayerLeft"));
    }

    [Fact]
    public void TiltSwitchTogglesAndTheGyroIsOn()
    {
        Host.Open();
        Assert.True(Input.gyro.enabled);
        Host.Run("click Tilt");
        Assert.Contains("isEnable = True", Host.Show("Tilt"));
        Host.Run("click Tilt");
        Assert.Contains("isEnable = False", Host.Show("Tilt"));
    }

    [Fact]
    public void NarrowScreensGetSmallHandlesOnEverySlider()
    {
        Host.Open(1024, 768);
        Assert.Equal(60, Host.Get<UISprite>("left_vol/Thumb").height);
        Assert.Equal(60, Host.Get<UISprite>("right_vol/Thumb").width);
        Assert.Equal(40, Host.Get<UISprite>("CrossFader/Thumb").width);
    }

    [Fact]
    public void WideScreensSizeTheCrossfaderHandleAndNudgeIt()
    {
        Host.Open(1920, 1080);
        Assert.Equal(84, Host.Get<UISprite>("CrossFader/Thumb").height);
        Assert.Equal(40, Host.Get<UISprite>("left_vol/Thumb").width);
        // Counts onChange events during the 0.6 s wait: the wide layout is expected to fire
        // exactly two, and the value ends back at 0.5.
        int changes = 0;
        EventDelegate.Add(Host.Get<UIScrollBar>("CrossFader").onChange, () => changes++);
        Host.Run("wait 0.6");
        Assert.Equal(2, changes);
        Assert.Equal(0.5f, Host.Get<UIScrollBar>("CrossFader").value);
    }
}
