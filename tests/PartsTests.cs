// The parts used on their own: erasing saved data, the click handler and the GUI size handler.
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
    [Fact]
    public void LockAndDeleteallzEraseSavedDataEveryFrameWhileEnabled()
    {
        Behaviour lockScript = new GameObject("Lock").AddComponent<Lock>();
        Behaviour deleteScript = new GameObject("deleteallz").AddComponent<deleteallz>();
        foreach (Behaviour eraser in new[] { lockScript, deleteScript })
        {
            // Both erasers are switched off at the start of each pass, so only the one enabled
            // below can be the one that removes the key.
            lockScript.enabled = deleteScript.enabled = false;
            PlayerPrefs.SetInt("Kept", 1);
            // With both disabled, a frame must leave the key in place. This shows the erasing
            // depends on the component being enabled.
            Host.Step();
            Assert.True(PlayerPrefs.HasKey("Kept"));
            eraser.enabled = true;
            Host.Step();
            Assert.False(PlayerPrefs.HasKey("Kept"));
        }
    }

    [Fact]
    public void ClickHandlerLogsOnlyTheKnownButtons()
    {
        ClickEventHandler clicks = new GameObject("Clicks").AddComponent<ClickEventHandler>();
        clicks.clickEventForButtons("RetryButton");
        clicks.clickEventForButtons("MenuPagePlayButton");
        clicks.clickEventForButtons("StoreButton");
        // "StoreButton" is not a known button, so it adds no line. The logged texts differ from
        // the button names and must match exactly.
        Assert.Equal(new[] { "Retry Button", "Menu Play button" }, Host.Lines);
    }

    [Fact]
    public void GuiTextureKeepsItsShareOfA1280By800Screen()
    {
        Host.SetScreen(2560, 1200);
        GameObject button = new GameObject("Button");
        GUITexture texture = button.AddComponent<GUITexture>();
        texture.texture = new Texture2D { width = 256, height = 160 };
        texture.pixelInset = new Rect(10, 20, 0, 0);
        button.AddComponent<GUISizeHandler>();
        // Width scales by 2560/1280 = 2, so 256 becomes 512, and height by 1200/800 = 1.5, so 160
        // becomes 240. The offsets 10 and 20 are expected unchanged, and adding the handler must
        // resize the texture without a frame step.
        Assert.Equal(new Rect(10, 20, 512, 240), texture.pixelInset);
    }
}
