/*
 * Checks the player's side of level 1 and a few standalone scripts: the first-shot alarm, the
 * vehicles stopping, the zoom slider, moving between three spots, the crosshairs, the blood
 * overlay and the following camera. Input is fed in through Fire, Click and Input.touches. Results
 * are read from positions, Gun.gunIsZoomed, Camera.main's field of view and the rectangles and
 * colours recorded in GUI.shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play
{
    static Slider ZoomSlider => Find("ZoomSlider").GetComponent<Slider>();

    [Fact]
    public void FirstShotRaisesTheAlarmOnceAndStopsTheVehicles()
    {
        Host.Load(1);
        Host.Step();
        Fire();
        Fire();
        Assert.True(FPSInputController.firstFire);
        // Two shots but only one "fire done" log: the alarm fires once per round.
        Assert.Equal(1, Logged("fire done"));
        Host.Run(1.4f);
        GameObject jeep = Find("Jeep");
        // At 1.4 s the jeep still has its mover and driver; at 1.6 s its position is taken, and a
        // second later both are gone and the jeep has not moved.
        Assert.True(jeep.GetComponent<hoMove>() && Find("DrivingSoldier"));
        Host.Run(0.2f);
        Vector3 stoppedAt = jeep.transform.position;
        Host.Run(1);
        Assert.False(jeep.GetComponent<hoMove>() || Find("DrivingSoldier"));
        Assert.Equal(stoppedAt, jeep.transform.position);
    }

    [Fact]
    public void ZoomSliderZoomsTheScopeOnlyWhenItCrossesZero()
    {
        Host.Load(1);
        Host.Step();
        // Expected values: 3 gives a field of view of 14 and 5 gives 10, still zoomed; 0 unzooms
        // back to 60.
        ZoomSlider.value = 3;
        Assert.True(Gun.gunIsZoomed);
        Assert.Equal(14, Camera.main.fieldOfView);
        ZoomSlider.value = 5;
        Assert.True(Gun.gunIsZoomed);
        Assert.Equal(10, Camera.main.fieldOfView);
        ZoomSlider.value = 0;
        Assert.False(Gun.gunIsZoomed);
        Assert.Equal(60, Camera.main.fieldOfView);
    }

    [Fact]
    public void RoundEndZoomsOutAndResetsTheSlider()
    {
        Host.Load(1);
        Host.Step();
        Slider slider = ZoomSlider;
        slider.value = 2;
        GameController.isGameOver = true;
        // A round end 0.1 s after zooming must put the slider at 0 and the field of view back to
        // 60.
        Host.Run(0.1f);
        Assert.False(Gun.gunIsZoomed);
        Assert.Equal(0, slider.value);
        Assert.Equal(60, Camera.main.fieldOfView);
    }

    [Fact]
    public void EditorButtonsStepLeftFromTheCentreAndBackFromTheLeft()
    {
        Host.Load(1);
        Host.Step();
        // In the editor a click at (150, 160) moves the player 3 units left and hides the left
        // arrow and glow. A click at (1160, 230) brings the player back and shows both arrows.
        Click(150, 160);
        Assert.False(Find("leftArrow") || Find("leftGlow"));
        Host.Run(1);
        Assert.Equal(new Vector3(-3, 0, 0), Find("Player").transform.position);
        Click(1160, 230);
        Host.Run(1);
        Assert.Equal(Vector3.zero, Find("Player").transform.position);
        Assert.True(Find("leftArrow") && Find("RightArrow"));
    }

    [Fact]
    public void TouchesStepRightAndBackToTheCentreAndArrowsHideWhileZoomed()
    {
        Application.platform = RuntimePlatform.Android;
        Host.Load(1);
        Host.Step();
        // On Android, touches replace the clicks: one at x=1200 moves the player to x=3, and one
        // at x=120 returns it to the centre.
        Input.touches.Add(new Touch { position = new Vector2(1200, 320), phase = TouchPhase.Began });
        Host.Run(1);
        Assert.Equal(new Vector3(3, 0, 0), Find("Player").transform.position);
        Input.touches.Add(new Touch { position = new Vector2(120, 320), phase = TouchPhase.Began });
        Host.Run(1);
        Assert.Equal(Vector3.zero, Find("Player").transform.position);
        // While zoomed, a touch must not move the player, and all four arrow and glow objects are
        // hidden.
        ZoomSlider.value = 1;
        Input.touches.Add(new Touch { position = new Vector2(120, 320), phase = TouchPhase.Began });
        Host.Run(1);
        Assert.False(Find("leftArrow") || Find("RightArrow") || Find("leftGlow") || Find("RightGlow"));
        Assert.Equal(Vector3.zero, Find("Player").transform.position);
    }

    [Fact]
    public void CrosshairsSitAtTheCentreOfEachEyesHalf()
    {
        Host.Load(1);
        Host.Step();
        GUI.Shown[] crosshairs = System.Array.FindAll(GUI.shown.ToArray(), s => s.texture && s.texture.name == "Crosshair");
        // Two crosshairs 640 apart, at x 304 and 944, one for each half of the screen, both at y
        // 344.
        Assert.Equal(new[] { 304f, 944f }, System.Array.ConvertAll(crosshairs, s => s.rect.x));
        Assert.All(crosshairs, s => Assert.Equal(344, s.rect.y));
    }

    static OnscreenBlood Overlay(GameObject bar)
    {
        // The overlay repeats every second, fades after half a second and shows again and again;
        // each test then picks how it ends.
        OnscreenBlood blood = Make("Blood").AddComponent<OnscreenBlood>();
        blood.fadeOutTexture = Scenes.Texture("Blood");
        blood.healthBarWidth = bar.transform;
        blood.repeatAfterTime = 1;
        blood.fadeAfterTime = 0.5f;
        blood.isShowMeAgainNagain = true;
        return blood;
    }

    /// <summary>
    /// Alpha of the first blood texture recorded in GUI.shown.
    /// </summary>
    static float Alpha => GUI.shown.Find(s => s.texture && s.texture.name == "Blood").color.a;

    [Fact]
    public void DamageOverlayShrinksTheHealthBarAndFlashes()
    {
        GameObject bar = Make("HealthBar");
        Overlay(bar).isFadeIn = true;
        Host.Step();
        // After the first step the bar is at 0.834 and the blood at alpha 0.8. It fades below 0.7
        // by 0.45 s, brightens again between 0.75 s and 0.95 s, and the bar is near 0.004 after
        // about 7.95 s.
        Assert.Equal(0.834f, bar.transform.localScale.x, 3);
        Assert.Equal(0.8f, Alpha, 3);
        Host.Run(0.45f);
        Assert.True(Alpha < 0.7f);
        Host.Run(0.3f);
        float faded = Alpha;
        Host.Run(0.2f);
        Assert.True(Alpha > faded);
        Host.Run(7);
        Assert.Equal(0.004f, bar.transform.localScale.x, 3);
    }

    [Fact]
    public void AfterMeDestroysOrHidesTheOverlay()
    {
        OnscreenBlood destroyed = Overlay(Make("Bar1")), hidden = Overlay(Make("Bar2"));
        destroyed.isDestroyMe = true;
        hidden.isSetActiveFalse = true;
        destroyed.isFadeIn = hidden.isFadeIn = true;
        // Both overlays still exist and show at 2.4 s; by 2.6 s one is destroyed and the other's
        // object is inactive.
        Host.Run(2.4f);
        Assert.True(destroyed && hidden.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(destroyed);
        Assert.False(hidden.gameObject.activeSelf);
    }

    [Fact]
    public void CameraFollowsItsTargetFromBehindOrStaysPutWithout()
    {
        GameObject target = Make("Target", 0, 0, 0);
        // Turned 90 degrees, the target faces +x, so behind it is -x. The follower should rise
        // within 0.1 s, settle 10 units behind and 5 up at (-10, 5, 0) after 8 s, and face the
        // target. A follower without a target stays at (1, 2, 3).
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObject follower = Make("Follower", 0, 0, -10);
        follower.AddComponent<SmoothFollow>().target = target.transform;
        GameObject idle = Make("Idle", 1, 2, 3);
        idle.AddComponent<SmoothFollow>();
        Host.Run(0.1f);
        Assert.True(follower.transform.position.y is > 0 and < 5);
        Host.Run(8);
        Assert.True(Vector3.Distance(follower.transform.position, new Vector3(-10, 5, 0)) < 0.01f);
        Assert.True((follower.transform.forward - (target.transform.position - follower.transform.position).normalized).magnitude < 0.01f);
        Assert.Equal(new Vector3(1, 2, 3), idle.transform.position);
    }
}
