// The menu scene's jobs: opening, the intro, the settings, store, theme, mode and goat pages, the
// unlock alerts and the purchases.
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartFliesTheIntroThenSlidesTheButtonsInAndQuitResetsIt()
    {
        Host.LoadLevel("GoatSelectionScene");
        Assert.NotNull(Camera.main.GetComponent<iTween>());
        Wait(5.9f);
        Assert.True(Find("PlayButton").guiTexture.GetScreenRect().y < 0);
        Wait(1.5f);
        Assert.Equal(160, Find("PlayButton").guiTexture.GetScreenRect().y, 1);
        Assert.True(Find("GoatHead").GetComponent<Animator>().enabled);
        Assert.Equal(1, Pref("ISGameStart_Camera"));
        Host.Quit();
        Assert.Equal(0, Pref("ISGameStart"));
        Assert.Equal(0, Pref("ISGameStart_Camera"));
    }
}
