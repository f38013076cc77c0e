using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
    /// <summary>
    /// The mouse's Animator; its triggers list and bools map keep every call of the test, so
    /// asserts can ask which animations were requested.
    /// </summary>
    static Animator Mouse => Find("Mouse").GetComponent<Animator>();

    [Fact]
    public void MainMenuOpensWithDeathsMusicAndPulsingTapToRun()
    {
        Data.TotalDeath = 7;
        // The constructor has already started the scene; starting it again lets the menu read the
        // changed total.
        Host.Start(1);
        Run("wait 0.5");
        Assert.Equal("7", GameManager.Instance.DeathsText.text);
        Assert.Equal("MainMenuSound", AudioManager.instance.MusicSource.clip.name);
        // TapToRun pulses: its alpha is 0 after the first half second and 1 after the next,
        // compared to 2 decimal places.
        Assert.Equal(0, Find("TapToRun").GetComponent<Image>().color.a, 2);
        Run("wait 0.5");
        Assert.Equal(1, Find("TapToRun").GetComponent<Image>().color.a, 2);
    }

    [Fact]
    public void MenuSlidesOutAndBack()
    {
        // The menu slides 1280 to the left within a second and comes back to 0, both compared to 1
        // decimal place.
        Run("click PlayButtonEvent", "wait 1");
        Assert.Equal(-1280, Find("MainMenu").transform.localPosition.x, 1);
        Run("click CloseButtonEvent", "wait 1");
        Assert.Equal(0, Find("MainMenu").transform.localPosition.x, 1);
    }

    [Fact]
    public void OnlyUnlockedStagesCanBeChosen()
    {
        Assert.True(Find("KitchenLockedGameObject").activeSelf && Find("JunkyardUnloackedGameObject").activeSelf);
        // Index 0 is Kitchen and 2 is Junkyard, as the later asserts show; both are refused while
        // locked, so LivingRoom stays selected.
        Run("click SelectStage 0", "click SelectStage 2");
        Assert.Equal(Singletone.Stages.LivingRoom, Singletone.SelectedStage);
        Run("click UnlockKitchen", "click UnlockJunkyard", "click SelectStage 0");
        Assert.Equal(Singletone.Stages.Kitchen, Singletone.SelectedStage);
        // The Junkyard choice survives going home and the 0.1 s wait.
        Run("click SelectStage 2", "click Home", "wait 0.1");
        Assert.Equal(Singletone.Stages.Junkyard, Singletone.SelectedStage);
        Assert.False(Find("KitchenUnloackedGameObject").activeSelf || Find("JunkyardLockedGameObject").activeSelf);
    }

    [Fact]
    public void PlayGameRunsTheChosenStageUntilTheRunEnds()
    {
        Run("click UnlockKitchen", "click SelectStage 0", "click PlayGame", "wait 1");
        Assert.Equal(2, Time.timeScale);
        Assert.Equal("KitchenSound", AudioManager.instance.MusicSource.clip.name);
        Assert.False(Find("MainMenu").activeSelf || Find("LivingRoom").activeSelf);
        Assert.Contains("Run", Mouse.triggers);
        Assert.Equal(4.89f, Find("Cat").GetComponent<BoxCollider2D>().size.y);
        // The Kitchen stage is at x = -10 a second into the run and still there a second after
        // hitting Floor, so the stage stops once the run ends.
        Assert.Equal(-10, Find("Kitchen").transform.localPosition.x, 1);
        Run("hit Floor", "wait 1");
        Assert.Equal(-10, Find("Kitchen").transform.localPosition.x, 1);
    }

    [Fact]
    public void TapJumpsFromTheGroundOnlyAndTheJumpIsCounted()
    {
        // The first tap comes before Ground is touched and the last one in mid-air, so only the
        // second tap jumps: one JumpSound.
        Run("click PlayGame", "tap", "hit Ground", "tap", "tap");
        Assert.Equal(1, Printed("sound JumpSound"));
        Assert.True(Mouse.bools["jump"]);
        Run("hit Ground", "wait 0.1", "click HighJumpPlayer");
        Assert.False(Mouse.bools["jump"]);
        Assert.Equal(2, Printed("sound FootStepSound"));
        // At the end of this test the end screen counts 1 jump.
        Run("wait 2.9");
        Assert.True(Find("PoofEffect").activeSelf);
        Run("wait 0.2", "hit Floor", "wait 4");
        Assert.False(Find("PoofEffect").activeSelf);
        Assert.Equal("1 JUMPS", UI.JumpsText.text);
    }

    [Fact]
    public void LandingShowsTheShadowWithOneStepSound()
    {
        // Ground is hit before the run starts and twice in a row after leaving it, yet only one
        // landing sound is printed, and in the Junkyard that sound is SteelTapclip instead of
        // FootStepSound.
        Run("click UnlockJunkyard", "click SelectStage 2", "hit Ground", "click PlayGame", "leave Ground");
        Assert.False(Find("Shadow").activeSelf);
        Run("hit Ground", "hit Ground");
        Assert.True(Find("Shadow").activeSelf);
        Assert.Equal(1, Printed("sound SteelTapclip"));
        Assert.Equal(0, Printed("sound FootStepSound"));
    }

    [Fact]
    public void FallingEndsTheRunAndTheEndScreenFollowsInFourSeconds()
    {
        Run("click PlayGame");
        // Moving the living room to x = -100 before the fall gives a progress of 40.49, shown as
        // 40%.
        Find("LivingRoom").transform.localPosition = new Vector3(-100, 0, 0);
        Run("hit Floor");
        Assert.Contains("Fall", Mouse.triggers);
        Assert.False(Find("Shadow").activeSelf || Find("DeathShadow").activeSelf);
        Assert.Equal(0.66f, Find("Mouse").transform.localScale.x, 3);
        // The end screen is checked on both sides of its delay: hidden 3.9 s after the fall, shown
        // at 4 s.
        Run("wait 3.9");
        Assert.False(UI.GameoverGameObject.activeSelf);
        Run("wait 0.1");
        Assert.True(UI.GameoverGameObject.activeSelf && UI.NewRecord.activeSelf);
        Assert.Equal("40%", UI.ProgressText.text);
        Assert.Equal("ATTEMPTS 1", UI.AttemptsText.text);
        Assert.Equal(40.49, Data.LivingRoomProgress);
        Assert.Equal("1", GameManager.Instance.DeathsText.text);
    }

    [Fact]
    public void ReachingHomeEndsTheRunAtOnceAndUnlocksTheNextStage()
    {
        // Reaching Home ends the run at once, with no 4 s wait: time stops and the mouse leaves
        // the physics.
        Run("click PlayGame", "hit Home");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("Mouse").GetComponent<Rigidbody2D>().simulated);
        Assert.True(UI.GameoverGameObject.activeSelf);
        Assert.Equal("Well Done!", UI.ProgressText.text);
        // Finishing the living room opens only the Kitchen; finishing the Kitchen (index 0) then
        // opens the Junkyard.
        Assert.True(Data.KitchenUnlocked);
        Assert.False(Data.JunkYardUnlocked);
        Run("click Home", "wait 0.1", "click SelectStage 0", "click PlayGame", "hit Home");
        Assert.True(Data.JunkYardUnlocked);
    }

    [Fact]
    public void TrolleyAndTyreAreDetachedAndTheCraneEndsTheRun()
    {
        // The trolley and the tyre are each taken off their parent when hit, with one TrolliSound
        // each.
        Run("click PlayGame", "hit trali", "hit BurnedTyre");
        Assert.Null(Find("trali").transform.parent);
        Assert.Null(Find("BurnedTyre").transform.parent);
        Assert.Equal(2, Printed("sound TrolliSound"));
        Run("hit CarinCrane", "wait 0.5");
        Assert.Equal(2, Find("CarinCrane").transform.localPosition.y, 2);
        Assert.False(Find("Mouse").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Printed("sound Craneclip"));
        Assert.Contains("End", Find("Cat").GetComponent<Animator>().triggers);
        Assert.Equal(Singletone.GameState.GameOver, Singletone.Gamestate);
    }

    [Fact]
    public void CheeseFillsStaminaAndTrapsEndTheRun()
    {
        Run("click PlayGame", "enter Cheese");
        Assert.False(Find("Cheese").activeSelf);
        Assert.Equal(20, GameManager.Instance.StaminaSlider.value);
        // The trap and the saw are moved first, to x = 7 and (3, 1), so the asserts can show that
        // the mouse was set onto the trap and the blood placed at the saw.
        Find("MouseTrap").transform.position = new Vector3(7, 0, 0);
        Run("enter MouseTrap");
        Assert.True(CatController.IsMouseTrapped);
        Assert.Equal(7, Find("Mouse").transform.position.x);
        Assert.True(Find("Trap").activeSelf);
        Assert.False(Find("MouseTrap").activeSelf);
        Assert.Equal(Singletone.GameState.GameOver, Singletone.Gamestate);
        Run("click Home", "wait 0.1", "click PlayGame");
        Find("Saw").transform.position = new Vector3(3, 1, 0);
        Run("enter Saw");
        Assert.Equal(3, Find("BloodSpatter").transform.position.x);
        Assert.True(Find("BloodSpatter").activeSelf);
        Assert.Equal(1, Printed("sound BodyCutclip"));
        Assert.False(Find("Mouse").activeSelf);
        Assert.Equal(Singletone.GameState.GameOver, Singletone.Gamestate);
    }

    [Fact]
    public void RetryReplaysTheStageAndHomeResetsTheAttempts()
    {
        // Retry is clicked before the 4 s end screen and still counts: the next fall shows 2
        // attempts.
        Run("click PlayGame", "hit Floor", "click Retry", "wait 0.1");
        Assert.False(Find("MainMenu").activeSelf);
        Assert.Equal(2, Time.timeScale);
        Run("hit Floor", "wait 4");
        Assert.Equal("ATTEMPTS 2", UI.AttemptsText.text);
        Run("click Home", "wait 0.1");
        Assert.True(Find("MainMenu").activeSelf);
        // Going home resets the count, so this run's fall shows 1 attempt again.
        Run("click PlayGame", "hit Floor", "wait 4");
        Assert.Equal("ATTEMPTS 1", UI.AttemptsText.text);
        Run("click LoadLevel");
        Assert.Equal("New Main", Engine.Scene);
    }

    [Fact]
    public void EscapeAsksToQuitOnTheMenuAndToGoHomeInARun()
    {
        Run("key Escape");
        Assert.Equal("Are You Sure You Want To Quit?", UI.QuitInfo.text);
        Run("click QuitPanelNo");
        Assert.False(UI.QuitPanel.activeSelf);
        // On the menu both GoHome and the yes button quit, giving two quit lines.
        Run("click GoHome", "click QuitPanelYesButton");
        Assert.Equal(2, Printed("quit"));
        // In a run Escape pauses at time scale 0 and shows the other yes button; No resumes at 2,
        // but after a fall No leaves time stopped.
        Run("click PlayGame", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(UI.QuitPanel.activeSelf && UI.YesButton1.activeSelf && !UI.YesButton.activeSelf);
        Run("click QuitPanelNo");
        Assert.Equal(2, Time.timeScale);
        Run("hit Floor", "key Escape", "click QuitPanelNo");
        Assert.Equal(0, Time.timeScale);
        Run("key Escape", "click GoHome", "wait 0.1");
        // GoHome from a run loads the scene again, the second Kitchen load of the test.
        Assert.Equal(2, Printed("scene Kitchen"));
        Assert.True(Find("MainMenu").activeSelf);
    }

    [Fact]
    public void TogglesSilenceAndDimAndTheButtonsSoundAndLink()
    {
        Run("click SoundToggle", "click MusicToggle", "click ClickSound", "click PlayGame");
        // With both toggles off, the button click and the living room music print nothing.
        Assert.Equal(0, Printed("sound BtnClickclip") + Printed("sound LivingRoomSound"));
        Assert.Equal(0.5f, UI.SoundButton.GetComponent<Image>().color.a);
        Assert.Equal(0.5f, UI.MusicButton.GetComponent<Image>().color.a);
        Run("click SoundToggle", "click MusicToggle", "click ClickSound", "click CloseSound", "click TalvazaBtn");
        // Toggled back, the click sounds are heard again, two in all, and TalvazaBtn opens its
        // link once.
        Assert.Equal(2, Printed("sound BtnClickclip") + Printed("sound CloseClip"));
        Assert.False(AudioManager.instance.MusicSource.mute);
        Assert.Equal(1, UI.MusicButton.GetComponent<Image>().color.a);
        Assert.Equal(1, Printed("open http://www.gamestudio.example/"));
    }
}
