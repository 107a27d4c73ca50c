/*
 * Plays matches through Example, the same path the console program uses. Play reloads the scene
 * with fresh PlayerPrefs and a zero hit count, Do feeds one command line, and Frame or Run advance
 * time in 60ths of a second. Engine, AceEvents and PlayerPrefs are static, so each test begins
 * with a Load, which drops the previous scene. A test that adds an AceEvents handler removes it
 * again before its later asserts. The asserts read the placeholders Load gave the HUD, the loop
 * sounds by index and the blur on the camera.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and AceEvents are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a match in the example's scene, in a fresh game: no PlayerPrefs and no hits
/// yet, and one frame of the HUD shown.</summary>
public class HudTests
{
    /// <summary>
    /// The order matters: prefs and the hit count are cleared before Load, and the final frame runs
    /// with the HUD panel already shown.
    /// </summary>
    static Ace_InGameUiController Play(Missions mission = Missions.Destroy_6_Enemies)
    {
        PlayerPrefs.DeleteAll();
        Ace_InGameUiController.BulletHitCount = 0;
        Example.Load(mission);
        Example.HandOver();
        Frame();
        return Example.Hud;
    }

    static void Frame()
    {
        Engine.RunFrame(1 / 60f);
    }

    /// <summary>
    /// Index 0 is BG_MUSIC and index 1 is GunLoop, the order in which Load fills loopSounds.
    /// </summary>
    static bool Playing(int loop)
    {
        return Example.Sounds.loopSounds[loop].isPlaying;
    }

    [Fact]
    public void MatchStartShowsTheAcceleratePanelFullHealthAndTheGoals()
    {
        // Health is set before Load so the assert below shows that a match start resets it to 1.
        GameController.PlayerRemainingHealth = 0.3f;
        // There is no HandOver here, so the accelerate panel is still the one shown.
        Example.Load(Missions.Destroy_6_Towers);
        var hud = Example.Hud;
        Assert.True(hud.AceelMenu.activeSelf);
        Assert.False(hud.HudMenu.activeSelf || hud.ResumeMenu.activeSelf || hud.DuelTaskTextInfo.activeSelf);
        Assert.Equal(1, GameController.PlayerRemainingHealth);
        Assert.Equal(("Destroy Towers", " / 6", "Destroy 6 Towers"), (hud.MissionInfo.text, hud.TotalEnemiestext.text, hud.MissionTargetStatus.text));

        // A second Load in the same test replaces the scene, and Example.Hud then refers to the
        // new controller.
        Example.Load(Missions.Destroy_3_Tankers_And_Destroy_4_Ships);
        hud = Example.Hud;
        Assert.True(hud.DuelTaskTextInfo.activeSelf);
        Assert.Equal(("Destroy Tanker", " / 3", "Destroy Ships", " / 4"), (hud.MissionInfo.text, hud.TotalEnemiestext.text, hud.MissionInfo_1.text, hud.TotalEnemiestext_1.text));
    }

    [Theory]
    [InlineData("AddScore", "ScorePunch")]
    [InlineData("AddCoins", "CoinPunch")]
    public void ScoreAndCoinsAddAHundredAUnitAndTheirTextClimbsToIt(string name, string punch)
    {
        var hud = Play();
        var text = name == "AddScore" ? hud.ScoreText : hud.CoinsText;
        object tweened = null;
        // The handler records the tween event's sender. It is removed right after the command, so
        // the static event keeps nothing into later tests.
        EventHandler tween = (sender, args) => tweened = sender;
        AceEvents.AceTweenCall += tween;
        Example.Do(name + " 3");
        AceEvents.AceTweenCall -= tween;
        Assert.Equal(punch, tweened);
        Frame();
        // One frame in, the text is somewhere between its old value and the 300 that 3 units make.
        Assert.InRange(int.Parse(text.text), 1, 299);
        // Sixty more frames bring the text to its end value.
        Example.Run(1);
        Assert.Equal("300", text.text);
    }

    [Fact]
    public void EnemyDestroyedShowsTheCountsTheMissionCounts()
    {
        string[] kills = { "DestroyedTankerCount 1", "DestroyedTurretCount 2", "DestroyedTowerCount 3", "DestroyedShipCount 4", "DestroyedBossCount 5", "OnEnemyDestroyed" };
        var hud = Play();
        // The counts are set as GameController fields, and then OnEnemyDestroyed is raised with a
        // null sender.
        foreach (string line in kills)
            Example.Do(line);
        // Destroy_6_Enemies adds tankers, turrets, towers and ships, but no bosses.
        Assert.Equal("10", hud.DestroyEnemytext.text);
        Assert.Equal(10, GameController.Static.DestroyedEnemiesCount);

        hud = Play(Missions.Destroy_5_Ships_And_Destroy_3_Boss);
        foreach (string line in kills)
            Example.Do(line);
        // A two-goal mission shows one count per goal: ships in the first text, bosses in the
        // second.
        Assert.Equal(("4", "5"), (hud.DestroyEnemytext.text, hud.DestroyEnemytext_1.text));
    }

    [Fact]
    public void HealthBarsCloseTheGapAtTheirOwnPace()
    {
        var hud = Play();
        // "0.5" has a dot, so it is set as a float. A single frame of 1/60 s then moves each bar.
        Example.Do("PlayerRemainingHealth 0.5");
        Frame();
        Assert.Equal(0.6f, hud.HealthMainFill.fillAmount, 4);
        Assert.Equal(0.985f, hud.HealthSecondaryFill.fillAmount, 4);
    }

    [Fact]
    public void HiddenHudLeavesTheHealthBarsAndScoreAsTheyAre()
    {
        // Load without HandOver leaves the HUD panel hidden.
        Example.Load(Missions.Destroy_6_Enemies);
        Example.Do("PlayerRemainingHealth 0.5");
        Example.Do("AddScore 1");
        Example.Run(1);
        Assert.Equal(1, Example.Hud.HealthMainFill.fillAmount);
        Assert.Equal("", Example.Hud.ScoreText.text);
    }

    [Fact]
    public void HealthPickupShowsItsPanelForFourSeconds()
    {
        var hud = Play();
        Example.Do("OnPlayerHealthPickup");
        // 3.9 s is 234 frames and the next 0.2 s is 12 more, so the panel closes between 3.9 s and
        // 4.1 s.
        Example.Run(3.9f);
        Assert.True(hud.HealthPickUpMenu.activeSelf);
        Example.Run(0.2f);
        Assert.False(hud.HealthPickUpMenu.activeSelf);
    }

    [Fact]
    public void HeightMapsOntoTheSliderAndStaysInItsRange()
    {
        var hud = Play();
        // The heights are written with a dot so that Parse passes floats; "5" would reach the
        // handler as an int.
        Example.Do("UpdateHeightUi 0.5");
        Assert.Equal(0.407f, hud.heightUi.value, 3);
        Example.Do("UpdateHeightUi 5.0");
        Assert.Equal(0.089f, hud.heightUi.value, 4);
        Example.Do("UpdateHeightUi -5.0");
        Assert.Equal(0.938f, hud.heightUi.value, 4);
    }

    [Fact]
    public void OutOfMissionAreaShowsTheTimeRoundedHalfToEven()
    {
        var hud = Play();
        Example.Do("MissionInfoEnable");
        Example.Do("MisionInfoTimeSet 2.5");
        Assert.True(hud.OutOfMissionAreaDisplay.activeSelf);
        Assert.Equal("Time       2", hud.OutOfMissionAreaDisplaytext.text);
        Example.Do("MissionInfoDisable");
        Assert.False(hud.OutOfMissionAreaDisplay.activeSelf);
    }

    [Fact]
    public void CrosshairTurnsRedOrBlackAndEasesToItsScale()
    {
        var image = Play().TargetImage;
        Example.Do("isEnemyOnSight false");
        // Two seconds, or 120 frames, let the colour and scale settle before the first asserts.
        Example.Run(2);
        Assert.Equal(new Color(0, 0, 0, 0.5f), image.color);
        Assert.Equal(0.6f, image.rectTransform.localScale.x, 3);
        // After the next single frame the colour has switched fully, while the scale has only
        // begun to change.
        Example.Do("isEnemyOnSight true");
        Frame();
        Assert.Equal(new Color(1, 0, 0, 0.5f), image.color);
        Assert.Equal(0.62f, image.rectTransform.localScale.x, 3);
    }

    [Theory]
    [InlineData("BulletsLoad")]
    [InlineData("MissileLoad")]
    public void GaugesDrainAndRefillOnlyOnceEmptied(string gauge)
    {
        var hud = Play();
        var fill = gauge == "BulletsLoad" ? hud.bulletfirefillimage : hud.Missilefirefillimage;
        // The load is written as "1.0" rather than "1" so it arrives as a float.
        Example.Do(gauge + " 1.0");
        Frame();
        // After one frame the gauge is at 0.01. Only the missile gauge leaves bulletsLoaded true
        // and sets the missile count text.
        Assert.Equal(0.01f, fill.fillAmount, 4);
        Assert.Equal(gauge == "MissileLoad", Ace_InGameUiController.bulletsLoaded);
        Assert.Equal(gauge == "MissileLoad" ? "100" : "", hud.MissileCountText.text);
        Example.Run(2);
        Assert.Equal(1, fill.fillAmount);
        Assert.True(Ace_InGameUiController.bulletsLoaded);
        // A half load does not empty the gauge, so a second later it is still at 0.5 instead of
        // refilling.
        Example.Do(gauge + " 0.5");
        Example.Run(1);
        Assert.Equal(0.5f, fill.fillAmount);
    }

    [Fact]
    public void BulletHitsAreCountedAndShown()
    {
        var hud = Play();
        Example.Do("OnBulletHitCount");
        Example.Do("OnBulletHitCount");
        Assert.True(hud.HitTextParent.activeSelf);
        Assert.Equal("2", hud.HitCounttext.text);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GameOverSavesStopsTheLoopsThenOffersTheVideoOrTheEndMenu(bool videoAvailable)
    {
        var hud = Play();
        Example.Do("AddScore 2");
        Example.Do("AddCoins 1");
        Example.Do("playloopsounds GunLoop");
        // The handler answers the video check with the test's choice, and it is removed before the
        // later asserts.
        EventHandler answer = (sender, args) => Ace_InGameUiController.canShowRewardAd = videoAvailable;
        AceEvents.CheckIfVideoAvailable += answer;
        Example.Do("OnGameEnd");
        // Runs 0.9 s, then another 0.2 s, so the game-end step must fall between frames 54 and 66
        // after OnGameEnd.
        Example.Run(0.9f);
        Assert.True(hud.HudMenu.activeSelf && Playing(0) && Playing(1));
        Example.Run(0.2f);
        AceEvents.CheckIfVideoAvailable -= answer;
        Assert.False(hud.HudMenu.activeSelf || Playing(0) || Playing(1));
        Assert.True(Example.Blur.enabled);
        // The 2 score units and 1 coin unit are saved as 200 and 100.
        Assert.Equal((200, 100), (PlayerPrefs.GetInt("InGameScore"), PlayerPrefs.GetInt("CollectedCoins")));
        // After 1.8 s more, 2.9 s in all, neither menu shows. By 3.1 s one does, chosen by the
        // video answer.
        Example.Run(1.8f);
        Assert.False(hud.GameEndMenu.activeSelf || hud.watchvedio.activeSelf);
        Example.Run(0.2f);
        Assert.Equal((!videoAvailable, videoAvailable), (hud.GameEndMenu.activeSelf, hud.watchvedio.activeSelf));
    }

    [Fact]
    public void MissionCompleteWaitsForAClickThenShowsTheFinishMenuOnce()
    {
        var hud = Play();
        Example.Do("AddScore 1");
        Example.Do("playloopsounds GunLoop");
        Example.Do("OnMissionComplete");
        Assert.True(hud.PreMissionComplete.activeSelf);
        Assert.False(Playing(1));
        Example.Run(1);
        Assert.False(hud.LevelFinishMenu.activeSelf || Example.Blur.enabled);
        // click presses Mouse0, and the next frame is the one that sees the press.
        Example.Do("click");
        Frame();
        Assert.False(hud.PreMissionComplete.activeSelf || hud.HudMenu.activeSelf || Playing(0));
        Assert.True(hud.LevelFinishMenu.activeSelf && Example.Blur.enabled);
        Assert.Equal((100, 0), (PlayerPrefs.GetInt("InGameScore"), PlayerPrefs.GetInt("CollectedCoins")));
        // Clicking the next-level button is a click too; the finish menu must not come back.
        Example.Do("NextLevel");
        Example.Do("click");
        Frame();
        Assert.False(hud.LevelFinishMenu.activeSelf);
    }

    [Fact]
    public void PauseBlursAndStopsTheMusicAndResumeUndoesIt()
    {
        Play();
        Example.Do("pause");
        Assert.True(Example.Blur.enabled);
        Assert.False(Playing(0));
        Example.Do("Resume");
        Assert.False(Example.Blur.enabled);
        Assert.True(Playing(0));
    }

    [Theory]
    [InlineData("retry", "Level1")]
    [InlineData("home", "MainMenu")]
    [InlineData("NextLevel", "2")]
    public void LevelButtonsStoreTheLevelToLoadAndShowLoading(string button, string level)
    {
        var hud = Play();
        // The three menus are forced visible so the assert below can show that the button hides
        // each of them.
        hud.GameEndMenu.SetActive(true);
        hud.LevelFinishMenu.SetActive(true);
        hud.ResumeMenu.SetActive(true);
        Example.Do(button);
        Assert.Equal(level, PlayerPrefs.GetString("LoadLevel"));
        Assert.False(hud.GameEndMenu.activeSelf || hud.LevelFinishMenu.activeSelf || hud.ResumeMenu.activeSelf);
        Assert.True(hud.LoadingMenu.activeSelf);
    }

    [Fact]
    public void DisabledHudDropsEveryHandlerItAdded()
    {
        var hud = Play();
        hud.gameObject.SetActive(false);
        // Gathers every AceEvents delegate plus AceButton.buttonDown; none of them may still call
        // into the deactivated HUD.
        var handlers = typeof(AceEvents).GetFields().Select(field => (Delegate)field.GetValue(null)).Append(AceButton.buttonDown);
        Assert.DoesNotContain(hud, handlers.Where(handler => handler != null).SelectMany(handler => handler.GetInvocationList()).Select(handler => handler.Target));
        // Commands sent after deactivation must change neither the score nor the loading panel.
        Example.Do("AddScore 1");
        Example.Do("home");
        Assert.Equal(0, hud.IngameScoreCount);
        Assert.False(hud.LoadingMenu.activeSelf);
    }

    [Fact]
    public void LoopSoundsPlayAndStopByName()
    {
        Play();
        Example.Do("playloopsounds GunLoop");
        Assert.True(Playing(1));
        Example.Do("stoploopsounds GunLoop");
        Assert.False(Playing(1));
        // Stopping GunLoop leaves BG_MUSIC, index 0, still playing.
        Assert.True(Playing(0));
    }
}
