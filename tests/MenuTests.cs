/*
 * Checks the gaze-driven menu of level 0 and the end-of-round panel of level 1. Look turns the
 * main camera towards a named object and holds it there for a given time. Results are read from
 * the countdown text in GUI.shown, from Application.loadedLevel and from the reached level saved
 * in PlayerPrefs under Level.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Name of the texture on a level-selection box, by child index; unlocked boxes are expected to
    /// show a name ending in -unlocked.
    /// </summary>
    static string Picture(int box) => Find("sceneSelectioUI").transform.GetChild(box).GetComponent<Renderer>().material.mainTexture.name;

    [Fact]
    public void GazeOpensLevelSelectionAndLoadsAnUnlockedLevel()
    {
        PlayerPrefs.SetInt("Level", 1);
        Host.Load(0);
        Look("StartBtn", 2);
        Assert.Contains(GUI.shown, s => s.text == "Time To Load : 1");
        for (int frame = 0; frame < 60 && !Find("sceneSelectioUI"); frame++) Host.Step();
        Assert.True(Find("sceneSelectioUI") && !Find("menuUI"));
        Assert.Equal(new[] { "2", "3-unlocked", "4-unlocked" }, new[] { Picture(1), Picture(2), Picture(3) });
        // One second on box 1 loads nothing; 3.1 seconds on box 2 loads level 2.
        Look("1", 1);
        Assert.Equal(0, Application.loadedLevel);
        Look("2", 3.1f);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MoreAndShareButtonsAndTheGyroscopeCheck()
    {
        Host.Load(0);
        Look("MoreBtn", 3.1f);
        Assert.Equal(1, Logged("OpenURL "));
        Look("ShareBtn", 3.1f);
        Assert.True(Logged("Share") > 0);
        // On the Windows editor platform that Play sets, NotSupported is absent; on Android it
        // appears after a load and one step.
        Assert.False(Find("NotSupported"));
        Application.platform = RuntimePlatform.Android;
        Host.Load(0);
        Host.Step();
        Assert.True(Find("NotSupported"));
    }

    [Fact]
    public void ALockedLevelDoesNotLoadAndLookingAwayResetsTheCountdown()
    {
        Host.Load(0);
        Look("StartBtn", 2);
        // Looking away for one step should reset the countdown, so the second 2-second look leaves
        // the menu open.
        Camera.main.transform.rotation = Quaternion.identity;
        Host.Step();
        Look("StartBtn", 2);
        Assert.True(Find("menuUI"));
        Host.Run(1.1f);
        Look("2", 4);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void EndOfRoundPanelReplaysGoesHomeAndGoesNextOnceLevelThreeIsReached()
    {
        Host.Load(1);
        Host.Step();
        GameController.isGameOver = true;
        Host.Step();
        Look("Replay", 2);
        Assert.Contains(GUI.shown, s => s.text == "Time To Load : 1");
        Host.Run(1.1f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Time.timeSinceLevelLoad < 1);
        Host.Step();
        GameController.isGameOver = true;
        Host.Step();
        Look("Home", 3.1f);
        Assert.Equal(0, Application.loadedLevel);
        Host.Load(1);
        Host.Step();
        GameController.isMissionComplete = true;
        Host.Step();
        // While Level is below 3, Next keeps level 1 and a one-second look at Home loads nothing;
        // with Level 3 saved, Next loads level 4.
        Look("Next", 4);
        Assert.Equal(1, Application.loadedLevel);
        Look("Home", 1);
        Assert.Equal(1, Application.loadedLevel);
        PlayerPrefs.SetInt("Level", 3);
        Look("Next", 4);
        Assert.Equal(4, Application.loadedLevel);
    }
}
