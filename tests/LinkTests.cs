/*
 * Drives the scene through Host commands and checks what the cross-promotion and scene-change
 * buttons produce. Host.Run returns the calls the scene made, one per line, so link opens and
 * level loads are compared as text.
 */
using UnityEngine;
using Xunit;

public class LinkTests
{
    [Fact]
    public void CrossPromotionTogglesItsSpriteSlidesThePanelAndOpensTheLinks()
    {
        Host.Open();
        // The one-second wait lets the panel slide finish before its position is read.
        Host.Run("click CrossProm", "wait 1");
        Assert.Equal("promo_on", Host.Get<UISprite>("CrossProm/Background").spriteName);
        Assert.Equal(100f, Program.Find("PromoPanel").transform.localPosition.y);
        Host.Run("click CrossProm", "wait 1");
        Assert.Equal("promo_off", Host.Get<UISprite>("CrossProm/Background").spriteName);
        Assert.Equal(395f, Program.Find("PromoPanel").transform.localPosition.y);
        Assert.Equal("OpenURL http://store.example/apps/electro-mixer\nOpenURL http://store.example/apps/volume-booster\nOpenURL http://store.example/apps/drum-machine\n",
            Host.Run("send CrossProm GoToURL1", "send CrossProm GoToURL2", "send CrossProm GoToURL3"));
    }

    [Fact]
    public void AClickLoadsTheLevel()
    {
        Host.Open();
        Assert.Equal("LoadLevel 1\n", Host.Run("click ChangeScene"));
    }
}
