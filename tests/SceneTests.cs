/*
 * Drives the scene through scripted commands and checks timed outcomes: the splash-to-game
 * handoff, the hurdles, tyres and fan turning, the trolley zone fading objects out and switching
 * the trolley sound, and the depth zones raising their events. Each test uses the shared helpers
 * from GameTest.
 */
using Assets.Scripts;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void SplashLoadsTheGameSceneAfterItsTime()
    {
        // The splash starts with time scale zero, and the test expects the game scene to come back
        // with a time scale of 1.
        Time.timeScale = 0;
        Host.Start(0);
        // The switch must fall between 1.9 and 2.1 seconds of waiting, even though time scale was
        // zero when the splash started.
        Run("wait 1.9");
        Assert.Equal("Splash", Engine.Scene);
        Run("wait 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Kitchen", Engine.Scene);
    }

    [Fact]
    public void HurdlesTurnWhenHitAndTheFanKeepsSpinning()
    {
        float fan = Find("Fan").transform.eulerAngles.z;
        Run("hit Hurdle", "hit BurnedTyre", "wait 0.25");
        // The hurdle is halfway to -90 after 0.25 seconds and stays at -90 once four seconds have
        // passed.
        Assert.Equal(-45, Find("Hurdle").transform.localEulerAngles.z, 1);
        Run("wait 3.75");
        Assert.Equal(-90, Find("Hurdle").transform.localEulerAngles.z, 1);
        Assert.False(Find("Hurdle").GetComponent<RotateHurdle>().shadow.activeSelf);
        // The hit on BurnedTyre turns Tyre to 90, while BurnedTyre itself stays at 0 and keeps its
        // shadow.
        Assert.Equal(90, Find("Tyre").transform.localEulerAngles.z, 1);
        Assert.Equal(0, Find("BurnedTyre").transform.localEulerAngles.z);
        Assert.True(Find("BurnedTyre").GetComponent<RotateHurdle>().shadow.activeSelf);
        // The fan keeps spinning and gains 180 degrees over the four seconds.
        Assert.Equal(fan + 180, Find("Fan").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void TrolleyZoneFadesTrolleysOutAndStopsTheirSounds()
    {
        Run("hit trali", "enter TraliZone trali", "enter TraliZone BurnedTyre", "wait 0.25");
        // After 0.25 seconds inside the zone the trolley is half faded, and its sound has already
        // stopped.
        Assert.Equal(0.5f, Find("trali").GetComponent<SpriteRenderer>().material.color.a, 2);
        Assert.False(AudioManager.instance.TroliSource.isPlaying);
        Run("wait 0.3");
        // By 0.55 seconds both objects that entered the zone are deactivated.
        Assert.False(Find("trali").activeSelf || Find("BurnedTyre").activeSelf);
        Assert.Equal(0, Find("Tyre").GetComponent<SpriteRenderer>().material.color.a);
        Run("hit BurnedTyre");
        // A later hit on BurnedTyre restarts the trolley sound, and a hit on Floor stops it again.
        Assert.True(AudioManager.instance.TroliSource.isPlaying);
        Run("hit Floor");
        Assert.False(AudioManager.instance.TroliSource.isPlaying);
    }

    [Fact]
    public void LeavingZDepthRaisesTheEffectOrItsReset()
    {
        int effects = 0, resets = 0;
        EventManager.Instance.OnZDepthEffect.AddListener(() => effects++);
        EventManager.Instance.OnResetZDepthEffect.AddListener(() => resets++);
        // Leaving ZDepth raises the effect and leaving ZDepthReset raises the reset. The third
        // leave, by Cat, adds to neither count.
        Run("leave ZDepth", "leave ZDepthReset", "leave ZDepth Cat");
        Assert.Equal((1, 1), (effects, resets));
    }
}
