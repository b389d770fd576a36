/*
 * Play-mode tests drive the round logic through a stepped host: scenes are loaded by index, time
 * is advanced, and the tests then read the HUD text, the shown panels, the log counts and the
 * saved "Level" preference. Most tests run scene 1 and go through the shared GameController
 * lookup. The rest build bare objects carrying the component under test and check its effect
 * alone.
 */
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    static GameController Round => Find("GameController").GetComponent<GameController>();

    /// <summary>
    /// Destroys every object tagged "EnemyRoot", then runs 0.3 seconds so that the controller can
    /// notice the round is cleared before anything is asserted.
    /// </summary>
    static void KillAllEnemies()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("EnemyRoot")) Object.Destroy(enemy);
        Host.Run(0.3f);
    }

    [Fact]
    public void RoundCountsDownAndIsLostWhenTimeRunsOut()
    {
        Host.Load(1);
        // After 10 seconds the HUD is expected to show 80, so the countdown started at 90.
        Host.Run(10);
        Assert.Contains(GUI.shown, s => s.text == "3");
        Assert.Contains(GUI.shown, s => s.text == "80");
        // Another 81 seconds makes 91 in total, which passes the 90-second limit.
        Host.Run(81);
        Assert.True(Find("LosePanel") && !Find("WinPanel") && !Find("canvass"));
        Assert.Equal(1, Logged(AdMob));
    }

    [Fact]
    public void ClearingALevelShowsTheWinPanelSavesProgressAndNextLoadsTheNextLevel()
    {
        Host.Load(1);
        // One step lets the level spawn its enemies before they are all destroyed.
        Host.Step();
        KillAllEnemies();
        Assert.True(Find("WinPanel") && !Find("LosePanel"));
        Assert.Equal(1, Logged(AdMob));
        // Clearing scene 1 with no saved progress is expected to store 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Round.NextButton();
        Host.Step();
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void OnlyTheLevelThatMatchesTheSavedProgressMovesItOn()
    {
        // The saved progress is 2, so clearing scene 1 must leave it unchanged, while clearing
        // scene 3 is expected to raise it to 3.
        PlayerPrefs.SetInt("Level", 2);
        Host.Load(1);
        KillAllEnemies();
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Host.Load(3);
        KillAllEnemies();
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void PauseStopsTheCountdownAndHidesTheHud()
    {
        Host.Load(1);
        Host.Run(5);
        // Pressing the restart button is expected to pause the round. The clock read 85 at that
        // point (90 − 5), and it must still read 85 after five more seconds.
        Round.RestartButton();
        Host.Run(5);
        Assert.Equal(85, GameController.timeleft, 1);
        Assert.False(Find("canvass"));
    }

    [Fact]
    public void GunChangerCyclesNineGuns()
    {
        Host.Load(1);
        Host.Step();
        // Eight presses are expected to wrap the selection back to the first gun, with only that
        // gun active. The ninth press moves it on to the second gun.
        for (int press = 0; press < 8; press++) Round.TempGunChangerButton();
        Assert.True(Round.allGuns[0].activeSelf);
        Assert.Single(Round.allGuns, gun => gun.activeSelf);
        Round.TempGunChangerButton();
        Assert.True(Round.allGuns[1].activeSelf && !Round.allGuns[0].activeSelf);
    }

    [Fact]
    public void RoundIsLostWhenTheMoverComesNear()
    {
        // The mover starts 20 units away, which is not close enough, and is then moved to 9 units,
        // which must end the round.
        GameObject mover = Make("Mover", 0, 0, 20);
        Make("Base").AddComponent<WithoutFireGameOver>().mover = mover;
        Host.Step();
        Assert.False(GameController.isGameOver);
        mover.transform.position = new Vector3(0, 0, 9);
        Host.Step();
        Assert.True(GameController.isGameOver);
    }

    [Fact]
    public void AdsAreAskedForAtStartAndByButtons()
    {
        Make("Ads").AddComponent<SimpleAdScript>();
        Make("AdButtons").AddComponent<NewBehaviourScript>();
        // By 0.4 seconds one banner has been requested and AdMob has logged nothing. By 0.6
        // seconds there is a second banner request and one AdMob entry.
        Host.Run(0.4f);
        Assert.Equal(1, Logged("Ad asked for: banner"));
        Assert.Equal(0, Logged(AdMob));
        Host.Run(0.2f);
        Assert.Equal(2, Logged("Ad asked for: banner"));
        Assert.Equal(1, Logged(AdMob));
        // Three clicks 120 pixels apart together add one AdMob entry, one Leadbolt request and one
        // Heyzap request.
        Click(50, 50);
        Click(50, 170);
        Click(50, 290);
        Assert.Equal(2, Logged(AdMob));
        Assert.Equal(1, Logged("Ad asked for: Leadbolt interstitial"));
        Assert.Equal(1, Logged("Ad asked for: Heyzap interstitial"));
    }

    [Fact]
    public void ScoreCountsUpToTen()
    {
        deleteme score = Make("Score").AddComponent<deleteme>();
        Host.Run(1);
        Assert.Equal(10, score.score);
        Assert.Contains(GUI.shown, s => s.text == "10");
    }
}
