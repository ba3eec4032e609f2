/*
 * Each test stores LevelNo, loads the Gameplay scene and runs frames until the chosen level's
 * cutscene hands over, then presses LevelManage's buttons or replays the SDK's ad callback and
 * checks active flags, Time.timeScale, PlayerPrefs and the engine's printed lines and SDK calls.
 * Timed steps are checked by running just short of and just past a delay, so each pair of
 * RunSeconds calls brackets when a step fires. SendAdComplete replays a finished rewarded ad by
 * sending onAdComplete to the SDKManager object.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

/// <summary>
/// The gameplay jobs, through the start's Gameplay scene.
/// </summary>
public class GameplayTests : SceneTest
{
    /// <summary>
    /// Loads Gameplay at the level and runs frames until its handover, at most 16 s.
    /// </summary>
    static LevelManage Play(int level, float atMost = 16)
    {
        PlayerPrefs.SetInt("LevelNo", level);
        Program.Load("Gameplay");
        LevelManage lm = Get<LevelManage>();
        // The bound counts 60 frames per second, so an atMost of 8.4 allows 504 frames; the loop
        // ends earlier once Levels[level - 1] is active, which marks the handover.
        for (int frame = 0; frame < atMost * 60 && !lm.Levels[level - 1].activeSelf; frame++)
        {
            Engine.RunFrame();
        }
        return lm;
    }

    static void SendAdComplete()
    {
        GameObject.Find("SDKManager").SendMessage("onAdComplete", null);
    }

    [Fact]
    public void LevelOnePlaysItsCutsceneAndHandsOverToTheAmbulance()
    {
        PlayerPrefs.SetInt("Color", 2);
        // 8.4 s stops 0.1 s short of level 1's 8.5 s handover, so the cutscene is still on; Color
        // 2 must have given every renderer under gamObject the Yellow texture.
        LevelManage lm = Play(1, 8.4f);
        Assert.All(lm.gamObject.GetComponentsInChildren<MeshRenderer>(), m => Assert.Equal("Yellow", m.material.mainTexture.name));
        Assert.True(lm.CompleteCutScene_On_Off[0].activeSelf);
        Assert.True(lm.L1_cutscene_Cam.GetComponent<AudioSource>().enabled);
        Assert.True(lm.cutscene_Fire.All(f => f.activeSelf) && lm.L1_Crash.activeSelf);
        Assert.Equal(new[] { "Fadeout" }, lm.fadeout.GetComponent<Animation>().played);
        Assert.False(lm.Levels[0].activeSelf);

        // 0.2 s more crosses the handover: the ambulance moves to the level's start point, the
        // camera follows it and the cutscene objects go off.
        Engine.RunSeconds(0.2f);
        Assert.Equal("一辆红色轿车被一辆轿车撞了。去救人们吧。", lm.messageText.text);
        Assert.Equal(lm.Level_Start_Point[0].transform.position, lm.Ambulance.transform.position);
        Assert.Same(lm.Ambulance.transform, lm.Rcccam.GetComponent<RCC_Camera>().playerCar);
        Assert.True(lm.Rcccam.activeSelf && lm.Canvas.activeSelf && lm.Levels[0].activeSelf);
        Assert.False(lm.CompleteCutScene_On_Off[0].activeSelf || lm.L1_cutscene_Cam.activeSelf);
    }

    [Theory]
    [InlineData(1, 8.5f)]
    [InlineData(2, 6.5f)]
    [InlineData(3, 9)]
    [InlineData(4, 7.5f)]
    [InlineData(5, 13)]
    [InlineData(6, 9)]
    [InlineData(7, 15)]
    [InlineData(8, 14)]
    [InlineData(9, 12)]
    [InlineData(10, 12)]
    public void EachLevelHandsOverOnItsTimingAndRevivesToItsTime(int level, float handover)
    {
        // Stopping 0.1 s before the listed handover and then running 0.2 s brackets each level's
        // timing.
        LevelManage lm = Play(level, handover - 0.1f);
        Assert.True(lm.CompleteCutScene_On_Off[level - 1].activeSelf);
        Assert.False(lm.Levels[level - 1].activeSelf);
        Engine.RunSeconds(0.2f);
        Assert.True(lm.Levels[level - 1].activeSelf);
        Assert.False(lm.CompleteCutScene_On_Off[level - 1].activeSelf);
        Assert.Equal(lm.Level_Start_Point[level - 1].transform.rotation.eulerAngles, lm.Ambulance.transform.rotation.eulerAngles);
        // Exactly one active object may carry the LevelL tag, so only the chosen level is live.
        Assert.Single(Engine.Objects, o => o.tag == "LevelL" && o.activeInHierarchy);

        // A Time ad and its completion reset the level's Timer to that level's row of
        // Scenes.LevelTimes.
        lm.RewardedVideoDialogueShow("Time");
        SendAdComplete();
        Timer timer = lm.Levels[level - 1].GetComponent<Timer>();
        Assert.Equal(Scenes.LevelTimes[level - 1, 0], timer.Minutes);
        Assert.Equal(Scenes.LevelTimes[level - 1, 1], timer.Seconds);
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsAndOpensTheTimeDialogAtZero()
    {
        LevelManage lm = Play(1);
        Timer timer = lm.Levels[0].GetComponent<Timer>();
        // One frame lets the Timer draw; level 1 starts at 1:30.
        Engine.RunFrame();
        Assert.Equal("1:30", timer.TimerText.text);
        Engine.RunSeconds(1.1f);
        Assert.Equal("1:29", timer.TimerText.text);
        // With Seconds set to 10, one tick shows 1:09, so each second lowers Seconds by one and
        // pads it to two digits.
        timer.Seconds = 10;
        Engine.RunSeconds(1.1f);
        Assert.Equal("1:09", timer.TimerText.text);
        // StopTimer shows 0:00 without opening the Time dialog; only counting down to zero opens
        // it, as the 0:01 run below shows, and that also disables the Timer and sets timeScale to
        // 0.
        timer.StopTimer();
        Engine.RunSeconds(2.1f);
        Assert.Equal("0:00", timer.TimerText.text);
        Assert.False(lm.RewardedTimerVideoDialogue.activeSelf);
        timer.revive();
        timer.Minutes = 0;
        timer.Seconds = 1;
        Engine.RunSeconds(1.1f);
        Assert.True(lm.RewardedTimerVideoDialogue.activeSelf);
        Assert.False(timer.enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RewardedVideoRevivesTheTimerOrTheHealth()
    {
        LevelManage lm = Play(1);
        Timer timer = lm.Levels[0].GetComponent<Timer>();
        timer.Minutes = 0;
        timer.Seconds = 1;
        Engine.RunSeconds(1.1f);
        Assert.True(lm.RewardedTimerVideoDialogue.activeSelf);
        SendAdComplete();
        Assert.False(lm.RewardedTimerVideoDialogue.activeSelf);
        Assert.True(timer.enabled);
        Assert.Equal(1, Time.timeScale);
        // After the revive level 1 counts again from 1:30, so one second later it reads 1:29.
        Engine.RunSeconds(1.1f);
        Assert.Equal("1:29", timer.TimerText.text);

        lm.RewardedVideoDialogueShow("Health");
        lm.HealthReviveBar.fillAmount = 0.2f;
        Get<Ambulance>().HealthBar.fillAmount = 0.2f;
        SendAdComplete();
        Assert.False(lm.RewardedHealthVideoDialogue.activeSelf);
        Assert.Equal(1, lm.HealthReviveBar.fillAmount);
        Assert.Equal(1, Get<Ambulance>().HealthBar.fillAmount);
        Assert.True(timer.enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AnotherCheckStringShowsNoDialogButStillStopsTheTimer()
    {
        LevelManage lm = Play(1);
        lm.RewardedVideoDialogueShow("Fuel");
        Assert.False(lm.RewardedTimerVideoDialogue.activeSelf || lm.RewardedHealthVideoDialogue.activeSelf);
        Assert.False(lm.Levels[0].GetComponent<Timer>().enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void NoVideoClosesTheDialogsAndFailsTheLevel()
    {
        LevelManage lm = Play(1);
        lm.RewardedVideoDialogueShow("Time");
        lm.OkButtonNoVideoAvailable();
        Assert.False(lm.NoVideoAvailableDialogue.activeSelf || lm.RewardedTimerVideoDialogue.activeSelf);
        Assert.True(lm.Level_Field.activeSelf);
        Assert.Contains("LevelField", Engine.Printed);
        // Time keeps running for between 1.4 and 1.6 s after the failure; then UI_Hide shows and
        // timeScale drops to 0.
        Engine.RunSeconds(1.4f);
        Assert.Equal(1, Time.timeScale);
        Engine.RunSeconds(0.2f);
        Assert.True(lm.UI_Hide.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesAfterADelayAndResumeLetsTimeRun()
    {
        LevelManage lm = Play(1);
        PoliceLights lights = lm.AmbulanceSoundon.GetComponent<PoliceLights>();
        // A Resume within the delay cancels the pending freeze, so time still runs 2 s after the
        // first Pause.
        lm.Pause();
        Engine.RunSeconds(0.5f);
        lm.Resume();
        Engine.RunSeconds(1.5f);
        Assert.Equal(1, Time.timeScale);
        lm.Pause();
        Assert.Equal("showInterstitialAd()", Engine.SdkCalls.Last());
        Assert.True(lm.Pause_Dialouge_Box.activeSelf);
        // The second Pause keeps the lights flashing for between 1.4 and 1.6 s before switching
        // them off and freezing time; Resume turns them on again at once.
        Engine.RunSeconds(1.4f);
        Assert.True(lights.activeLight);
        Engine.RunSeconds(0.2f);
        Assert.False(lights.activeLight);
        Assert.Equal(0, Time.timeScale);
        lm.Resume();
        Assert.True(lights.activeLight);
        Assert.Equal(1, Time.timeScale);
        Assert.False(lm.Pause_Dialouge_Box.activeSelf);
    }

    [Fact]
    public void CompletingLevelFiveAsksForARatingFirst()
    {
        LevelManage lm = Play(5);
        // Completing level 5 stores 6, one past the level, and shows the rating dialog in place of
        // the level-complete one; time freezes about 2 s later.
        lm.onComplete();
        Assert.Equal(6, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.True(lm.Rate_us_Dialouge.activeSelf);
        Assert.False(lm.LevelCompleteDialouge.activeSelf);
        Engine.RunSeconds(2.1f);
        Assert.Equal(0, Time.timeScale);
        lm.rate_us();
        Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=com.example.app", Engine.Printed.Last());
        // Later swaps in the level-complete dialog and lets time run again, and the same 2 s
        // freeze follows.
        lm.Later();
        Assert.False(lm.Rate_us_Dialouge.activeSelf);
        Assert.True(lm.LevelCompleteDialouge.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Engine.RunSeconds(2.1f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CompletingALevelNeverLowersTheUnlockCountNorPassesTen()
    {
        // A stored 7 survives completing level 2, as the count only rises.
        PlayerPrefs.SetInt("UnlockLevels", 7);
        LevelManage lm = Play(2);
        lm.onComplete();
        Assert.Equal(7, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.True(lm.LevelCompleteDialouge.activeSelf);
        Assert.False(lm.Rate_us_Dialouge.activeSelf);

        Engine.Reset();
        Scenes.Register();
        // Completing level 10 leaves the count at 10, and Level_Selection must then load with it
        // without printing any exception.
        Play(10).onComplete();
        Assert.Equal(10, PlayerPrefs.GetInt("UnlockLevels"));
        Program.Load("Level_Selection");
        Assert.DoesNotContain(Engine.Printed, l => l.Contains("Exception"));
    }

    [Fact]
    public void NextRestartAndMainMenuLoadTheirScenes()
    {
        LevelManage lm = Play(10);
        // Next after level 10 wraps LevelNo to 1; the count of 2 includes the load made by Play.
        lm.Next();
        Engine.RunFrame();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.Equal(2, Loads("Gameplay"));
        Get<LevelManage>().Next();
        Engine.RunFrame();
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        // Restart keeps LevelNo at 2 and makes the fourth Gameplay load: Play, two Nexts and this
        // one.
        Get<LevelManage>().Restart();
        Engine.RunFrame();
        Assert.Equal(4, Loads("Gameplay"));
        // Time is frozen first to show that MainMenu sets timeScale back to 1.
        Time.timeScale = 0;
        Get<LevelManage>().MainMenu();
        Engine.RunFrame();
        Assert.Equal(1, Loads("Main_Menu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ObjectivesAnimateAndSwapTheirButtons()
    {
        LevelManage lm = Play(1);
        lm.Objective_Hide();
        Assert.Equal("Objective_hideAnim", lm.ObjectiveShow.GetComponent<Animation>().played.Last());
        Engine.RunSeconds(2.1f);
        Assert.False(lm.ObjectiveHide_Btn.activeSelf);
        Assert.True(lm.ObjectiveShow.activeSelf);
        lm.Objective_Show();
        Assert.Equal("Objective_BtnAnim", lm.ObjectiveHide_Btn.GetComponent<Animation>().played.Last());
        Engine.RunSeconds(2.1f);
        Assert.True(lm.ObjectiveHide_Btn.activeSelf);
        Assert.False(lm.ObjectiveShow.activeSelf);
    }

    [Fact]
    public void AmbulanceLightsFlashAndTheButtonSwitchesThem()
    {
        LevelManage lm = Play(1);
        Transform lights = lm.AmbulanceSoundon.transform;
        // The two child lights start in opposite states, and after 0.5 s the first has changed
        // state.
        bool first = lights.GetChild(0).gameObject.activeSelf;
        Assert.NotEqual(first, lights.GetChild(1).gameObject.activeSelf);
        Engine.RunSeconds(0.5f);
        Assert.NotEqual(first, lights.GetChild(0).gameObject.activeSelf);
        // Each AmbSoundOn toggles the lights: the first press turns both off, the second brings
        // the flashing back.
        lm.AmbSoundOn();
        Engine.RunFrame();
        Assert.False(lights.GetChild(0).gameObject.activeSelf || lights.GetChild(1).gameObject.activeSelf);
        lm.AmbSoundOn();
        Engine.RunFrame();
        Assert.True(lights.GetChild(0).gameObject.activeSelf || lights.GetChild(1).gameObject.activeSelf);
    }
}
