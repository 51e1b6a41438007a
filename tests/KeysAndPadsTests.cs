/*
 * Tests the piano keys, the preset switcher, the key and pad skins and the pads through the
 * example's commands, each on a freshly opened scene. The sound checks read the text that Host.Run
 * returns, which includes the log lines that the stub AudioSource writes as "play <clip> on
 * <object>", so a key or pad has sounded when that line appears. The state checks read UILabel,
 * UISprite, UIButton and UIKnob components that Host.Get finds by the object's path. Every test
 * calls Host.Open first, because the engine's scene is static and shared.
 */
using UnityEngine;
using Xunit;

public class KeysAndPadsTests
{
    [Fact]
    public void PianoKeysPlayTheirNotesAndSlidingPlaysEachKeyButTheFirst()
    {
        Host.Open();
        Assert.Contains("play c2 on Piano", Host.Run("press 0"));
        // Dragging onto key 1 straight after pressing key 0 sounds nothing, so the run returns an
        // empty string, while keys 2 and 3 that follow each sound.
        Assert.Equal("", Host.Run("dragover 1"));
        Assert.Contains("play d2 on Piano", Host.Run("dragover 2"));
        Assert.Contains("play d2# on Piano", Host.Run("dragover 3"));
        // Key 0 plays c2, so key 35 is 35 semitones up: 24 semitones reach c4 and 11 more reach
        // b4.
        Assert.Contains("play b4 on Piano", Host.Run("release 3", "press 35"));
    }

    [Fact]
    public void PresetsCycleFromFiveBackToTwo()
    {
        Host.Open();
        // Each ChangePreset steps the label once: from the opening preset to 3, 4 and 5, and then
        // back to 2 rather than on to 6.
        foreach (string preset in new[] { "3", "4", "5", "2" }) {
            Host.Run("send Piano ChangePreset");
            Assert.Equal(preset, Host.Get<UILabel>("PresetLabel").text);
        }
        // After the cycle returns to preset 2, key 12 plays c3, twelve semitones above key 0's c2.
        Assert.Contains("play c3 on Piano", Host.Run("press 12"));
    }

    [Fact]
    public void OldKeySkinsMoveToTheNewAtlasAndOthersStay()
    {
        // The change runs after the scene is built and before Start, so key 5 already carries the
        // custom sprite when the skins are swapped.
        Host.Open(change: () => Host.Get<UISprite>("5").spriteName = "custom");
        Assert.Equal("key-white_off", Host.Get<UISprite>("0").spriteName);
        Assert.Equal("NewAtlas", Host.Get<UISprite>("1").atlas.name);
        UIButton black = Host.Get<UIButton>("1");
        Assert.Equal(new[] { "key-black_off", "key-black_off", "key-black_on" }, new[] { black.normalSprite, black.hoverSprite, black.pressedSprite });
        // A key whose sprite is not one of the old key sprites keeps its name and the old atlas,
        // and it gets no pressed sprite.
        Assert.Equal("custom", Host.Get<UISprite>("5").spriteName);
        Assert.Equal("Atlas", Host.Get<UISprite>("5").atlas.name);
        Assert.Null(Host.Get<UIButton>("5").pressedSprite);
    }

    [Fact]
    public void PadSkinsMoveToTheNewAtlasAndOthersStay()
    {
        // Pad1 is given a sprite name that is not an old pad sprite, before Start, so it must be
        // left alone by the swap.
        Host.Open(change: () => Host.Get<UISprite>("Pad1/Button").spriteName = "custom");
        UIButton pad = Host.Get<UIButton>("Pad0/Button");
        Assert.Equal(new[] { "pad_off", "pad_off", "pad_off", "pad_on" }, new[] { Host.Get<UISprite>("Pad0/Button").spriteName, pad.normalSprite, pad.hoverSprite, pad.pressedSprite });
        Assert.Equal("NewAtlas", Host.Get<UISprite>("Pad0/Button").atlas.name);
        UIKnob knob = Host.Get<UIKnob>("Pad0/Adjustor");
        Assert.Equal(new[] { "slider-pads", "slider-pads", "slider-pads" }, new[] { Host.Get<UISprite>("Pad0/Adjustor").spriteName, knob.playSprite, knob.pauseSprite });
        Assert.Equal("custom", Host.Get<UISprite>("Pad1/Button").spriteName);
        Assert.Null(Host.Get<UIButton>("Pad1/Button").pressedSprite);
    }

    [Fact]
    public void APadStaysPressedForItsClipLengthFromTheLastPress()
    {
        Host.Open();
        Assert.Contains("play pad0 on Button", Host.Run("press Pad0/Button", "release Pad0/Button"));
        Assert.Equal(UIButtonColor.State.Pressed, Host.Get<UIButton>("Pad0/Button").state);
        // The second press comes 0.3 s after the first, and the pad is still pressed 0.3 s later,
        // then released 0.6 s after that press, so the pressed time runs from the last press.
        Host.Run("wait 0.3", "press Pad0/Button", "wait 0.3");
        Assert.Equal(UIButtonColor.State.Pressed, Host.Get<UIButton>("Pad0/Button").state);
        Host.Run("wait 0.3");
        Assert.Equal(UIButtonColor.State.Normal, Host.Get<UIButton>("Pad0/Button").state);
    }

    [Fact]
    public void TheSwitcherShowsThenHidesEveryPadLabel()
    {
        Host.Open();
        // The pad labels start hidden, and each click on HotKeys flips all of them together, from
        // Pad0 through Pad3.
        Assert.False(Host.Get<UILabel>("Pad3/Button/Label").enabled);
        Host.Run("click HotKeys");
        Assert.True(Host.Get<UILabel>("Pad0/Button/Label").enabled && Host.Get<UILabel>("Pad3/Button/Label").enabled);
        Host.Run("click HotKeys");
        Assert.False(Host.Get<UILabel>("Pad0/Button/Label").enabled || Host.Get<UILabel>("Pad3/Button/Label").enabled);
    }
}
