/*
 * Checks how the sliding panels open, close and exclude each other, and how control sprites, label
 * colours and Escape handling follow. IsOpen treats a panel as open when its local x or y differs
 * from its TweenPosition start. It therefore relies on each tween's from being the closed
 * position. The 0.3 s waits let the tweens finish.
 */
using UnityEngine;
using Xunit;

public class PanelTests
{
    static bool IsOpen(string panel) { return Program.Find(panel).transform.localPosition.x != Start(panel).x || Program.Find(panel).transform.localPosition.y != Start(panel).y; }

    static Vector3 Start(string panel) { return Host.Get<TweenPosition>(panel).from; }

    static string Sprite(string control) { return Host.Get<UISprite>(control + "/Background").spriteName; }

    [Fact]
    public void AControlSlidesItsPanelAndItselfAndTheLookFollows()
    {
        Host.Open();
        // Opening moves the panel to x -400 and the control to its own tween target, switches the
        // sprite on and shows LeftAdd.
        Host.Run("click LeftControl0", "wait 0.3");
        Assert.Equal(-400f, Program.Find("LeftPanel0").transform.localPosition.x);
        Assert.Equal(Host.Get<TweenPosition>("LeftControl0").to.x, Program.Find("LeftControl0").transform.localPosition.x);
        Assert.Equal("btn_list_on_l", Sprite("LeftControl0"));
        Assert.True(Program.Find("LeftAdd").activeSelf);
        Host.Run("click LeftControl0", "wait 0.3");
        Assert.False(IsOpen("LeftPanel0"));
        Assert.Equal("btn_list_off_l", Sprite("LeftControl0"));
        Assert.False(Program.Find("LeftAdd").activeSelf);
    }

    [Fact]
    public void SidesAndTopBottomCloseEachOtherAndOneBottomPanelIsOpen()
    {
        Host.Open();
        // Top and bottom panels close each other, so only TopPanel0 is left open.
        Host.Run("click BotControl0", "click TopControl0", "wait 0.3");
        Assert.False(IsOpen("BotPanel0"));
        Assert.True(IsOpen("TopPanel0"));
        Assert.True(Program.Find("TopContent").activeSelf);
        // Side panels close the top one but can stay open together, here one on each side.
        Host.Run("click RightControl1", "click LeftControl2", "wait 0.3");
        Assert.False(IsOpen("TopPanel0"));
        Assert.False(Program.Find("TopContent").activeSelf);
        Assert.True(IsOpen("RightPanel1") && IsOpen("LeftPanel2"));
        Host.Run("click BotControl2", "wait 0.3");
        Assert.False(IsOpen("RightPanel1") || IsOpen("LeftPanel2"));
        Assert.Equal("btn_volume_off", Sprite("RightControl1"));
        Host.Run("click BotControl3", "wait 0.3");
        Assert.False(IsOpen("BotPanel2"));
        Assert.True(IsOpen("BotPanel3"));
        // Colours are compared as strings, which rounds the components. The selected label must be
        // white and the previously selected one orange.
        Assert.Equal(Color.white.ToString(), Host.Get<UILabel>("BotControl3/Label").color.ToString());
        Assert.Equal(new Color(0.99f, 0.43f, 0f, 1f).ToString(), Host.Get<UILabel>("BotControl2/Label").color.ToString());
    }

    [Fact]
    public void EscapeClosesAllPanelsOnceOneHasOpened()
    {
        Host.Open();
        // The static message keeps its value between tests, so it is cleared first. Escape with
        // nothing open must produce no output.
        ForKeyEscape.CurrentMessege = "";
        Assert.Equal("", Host.Run("key escape"));
        Host.Run("click RightControl0", "click LeftControl1", "wait 0.3");
        Assert.Equal("Close", ForKeyEscape.CurrentMessege);
        Host.Run("key escape", "wait 0.3");
        Assert.False(IsOpen("RightPanel0") || IsOpen("LeftPanel1"));
        Assert.Equal("btn_list_off", Sprite("RightControl0"));
        Assert.Equal("", ForKeyEscape.CurrentMessege);
    }
}
