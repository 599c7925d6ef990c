/*
 * Drives the gameplay scene's mission-end screen through its fail, complete, revive, rating and
 * retry flows, and checks the interstitial ad hooks on the main menu. The constructor builds the
 * gameplay scene, enters GAMEPLAY and sets the shared MissionManager counters to 4 shots, 4 hits
 * and 2 kills. Each test adjusts these counters before moving to an end state with Show. Results
 * are read back from labels found by path under MissionEndScreen, from static player and prefs
 * values, and from the analytics event list on the GAManager singleton. Tests call Frames before
 * asserting on panels that appear only after a delay.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;
using Tutorial = TutorialController.TutorialState;

public class MissionEndTests : GameTest
{
    readonly GameObject scene;
    readonly MissionEndMenuManager end;
    /// <summary>
    /// Analytics event strings recorded by the GAManager singleton; assertions look for entries
    /// such as "MissionFail:Mission1".
    /// </summary>
    List<string> events { get { return SingeltonBase<GAManager>.Instance.events; } }

    public MissionEndTests()
    {
        scene = Scenes.Gameplay(menu);
        end = At(scene, "MissionEndScreen").GetComponent<MissionEndMenuManager>();
        Show(State.GAMEPLAY);
        // Baseline of 4 hits out of 4 shots and 2 kills; tests override these before the end
        // state, so the rewards they check come from their own values.
        MissionManager.totalShots = MissionManager.totalHits = 4;
        MissionManager.totalKills = 2;
    }

    string Text(string label)
    {
        // The label argument is a path relative to MissionEndScreen, such as "ZombieKilled".
        return At(scene, "MissionEndScreen/" + label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void FailShowsTheFailPanelsAndPaysTheKillsEvenWithNoShotAndResetsTheTutorial()
    {
        // No shots at all, to show that the kill payout on failure does not depend on accuracy:
        // the labels still read 2 kills, 0 bonus and 2 total gold.
        MissionManager.totalShots = MissionManager.totalHits = 0;
        // A mid-gameplay tutorial step, so the fail flow can be seen resetting it to
        // MAIN_MENU_PLAY and the saved step to 0.
        TutorialController.instance.currentState = Tutorial.GAME_PLAY_LOOK_AROUND;
        Show(State.LEVELFAIL);
        // The end panels appear only after a delay, so the panel asserts come after this wait.
        Frames(40);
        Assert.True(end.MissionFail.activeSelf && end.MissionEnd.activeSelf && end.BG.activeSelf && !end.MissionComplete.activeSelf);
        Assert.Equal(new[] { "2", "0", "2" }, new[] { Text("ZombieKilled"), Text("MissionCompleteBonus"), Text("TotalGold") });
        Assert.Equal(22, Player.getPlayerGold());
        Assert.Contains("MissionFail:Mission1", events);
        Assert.Equal(Tutorial.MAIN_MENU_PLAY, TutorialController.instance.currentState);
        Assert.Equal(0, Player.tutorialState);
        Assert.True(GameManager.isGameOver);
        Assert.False(menu.hud.activeSelf);
    }

    [Fact]
    public void CompletePaysTheKillsAndMissionGoldAndShowsTheLevelUpOfItsXpUntilCancelled()
    {
        // Double cash and 100 starting XP feed the completion rewards; with 3 of 4 hits the XP
        // reaches 195, which is enough for level 2 and the level-up state.
        Player.isDoubleCash = true;
        UserPrefs.totalXp = 100;
        MissionManager.totalHits = 3;
        Show(State.LEVELCOMPLETE);
        // Completing goes to LEVELUP first when the XP crosses a level boundary.
        Assert.Equal(State.LEVELUP, Game.GetCurrentGameState());
        Assert.Equal(new object[] { 195, 2, "Apprentice", 750, 2 }, new object[] { UserPrefs.totalXp, UserPrefs.levelNo, UserPrefs.levelTitle, UserPrefs.totalCash, UserPrefs.totalSkulls });
        Frames(40);
        Assert.True(end.MissionComplete.activeSelf && end.MissionEnd.activeSelf && !end.MissionFail.activeSelf);
        Assert.Equal(42, Player.getPlayerGold());
        Assert.Equal(42, PlayerPrefs.GetInt("gold"));
        Assert.Equal(1, Player.lastCompletedLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("levelNo"));
        // The level-up screen shows the new title in capitals, with 250 cash and 2 coins.
        Assert.Equal(new[] { "APPRENTICE", "250", "2" }, new[] { "titleLabel", "lcashLabel", "lcoinLabel" }.Select(l => At(scene, "LevelUpScreen/" + l).GetComponent<UILabel>().text));
        // Once the level-up has been shown, LevelManager is expected to report no pending
        // level-up.
        Assert.False(GameObject.Find("LevelManager").GetComponent<LevelManager>().IsLevelUp());

        // Cancelling removes the level-up screen and returns to LEVELCOMPLETE rather than leaving
        // the scene.
        Click(scene, "LevelUpScreen/cancelBtn");
        Assert.Null(GameObject.FindGameObjectWithTag("LevelUpScreen"));
        Assert.Equal(State.LEVELCOMPLETE, Game.GetCurrentGameState());
        Assert.Contains("MissionSuccess:Mission1", events);
    }

    [Fact]
    public void ReviveButtonsFollowGoldAndAdsAndGoldRevivesThePlayer()
    {
        vp_DamageHandler player = At(scene, "Player").GetComponent<vp_DamageHandler>();
        // Low health before reviving, so the restore to 10 is visible afterwards.
        player.health = 2f;
        Show(State.REVIVE);
        Assert.True(end.ReviveMenu.activeSelf && end.fire.activeSelf);
        // With enough gold and no ad ready, the gold option is at full alpha and the video option
        // is dimmed to 0.5 with its collider off, so WatchVideoToRevive leaves isRevivePlayer
        // false.
        Assert.Equal(new[] { 1f, 0.5f }, new[] { end.GoldSprite.alpha, end.watchVideo.alpha });
        Assert.False(end.watchVideo.GetComponent<BoxCollider>().enabled);
        end.WatchVideoToRevive();
        Assert.False(MissionEndMenuManager.isRevivePlayer);

        // Paying with gold leaves 10 gold, sets health to 10 and hides the menu; a few frames
        // later gameplay resumes with the HUD shown.
        end.UseGoldToRevive();
        Assert.Equal(10, Player.getPlayerGold());
        Assert.Equal(10f, player.health);
        Assert.False(end.ReviveMenu.activeSelf);
        Frames(8);
        Assert.Equal(State.GAMEPLAY, Game.GetCurrentGameState());
        Assert.True(menu.hud.activeSelf);

        // setPlayerGold acts as an adjustment here: 10 minus 5 leaves 5, too little for a revive,
        // so the gold option turns off.
        Player.setPlayerGold(-5);
        // Makes the rewarded zone report ready, so the video option is enabled.
        UnityAdsHelper.MakeReadyForTests("rewardedVideoZone");
        Show(State.REVIVE);
        Assert.True(end.ReviveMenu.activeSelf);
        Assert.Equal(new[] { 0.5f, 1f }, new[] { end.GoldSprite.alpha, end.watchVideo.alpha });
        Assert.False(end.GoldSprite.GetComponent<BoxCollider>().enabled);
        // The gold option's collider is off, so this call spends nothing and 5 gold remains.
        end.UseGoldToRevive();
        Assert.Equal(5, Player.getPlayerGold());
        // The video path sets isRevivePlayer and deactivates the whole end screen.
        end.WatchVideoToRevive();
        Assert.True(MissionEndMenuManager.isRevivePlayer);
        Assert.False(end.gameObject.activeSelf);
    }

    [Fact]
    public void DieRunsTheFailFlowAndEndsStoryMode()
    {
        // Story mode is on, so the test can show that dying clears it.
        ModeController.isStoryModeActive = true;
        Show(State.REVIVE);
        // Die from the revive menu leads into the fail panels, game over and the fail event within
        // two frames.
        end.Die();
        Frames(2);
        Assert.True(end.MissionFail.activeSelf && GameManager.isGameOver);
        Assert.False(ModeController.isStoryModeActive);
        Assert.Contains("MissionFail:Mission1", events);
    }

    [Fact]
    public void NextAsksForARatingOnEveryFourthCompletedMissionUnlessRated()
    {
        Show(State.LEVELCOMPLETE);
        Frames(2);
        // With the counter at 3, NEXT counts this as a fourth completion, so it opens the first
        // rating panel and requests no scene.
        Game.RateUsCount = 3;
        Click(scene, "MissionEndScreen/MissionEnd/NEXT");
        Assert.True(end.RateUsMenu_1.activeSelf);
        Assert.Empty(Application.requestedLevels);
        // Enjoying moves from the first rating panel to the second.
        end.Enjoying();
        Assert.True(end.RateUsMenu_2.activeSelf && !end.RateUsMenu_1.activeSelf);

        // Declining still marks the game as rated, so it is not asked again, and then loads
        // MenusScene behind the loading screen.
        end.rateNo();
        Assert.True(UserPrefs.isRatesUS);
        Assert.Equal(new[] { "MenusScene" }, Application.requestedLevels);
        Assert.True(menu.loadingScreen.activeSelf);
    }

    [Fact]
    public void RateUsOpensTheStorePageOfTheBuildAndLoadsTheMenus()
    {
        // The build flag decides which store page RateUs opens.
        UserPrefs.isAmazonBuild = true;
        end.RateUs();
        Assert.Equal(new[] { "amzn://apps/android?p=com.brilaro.shark.sniping" }, Application.openedURLs);
        // end == null relies on the engine's overloaded equality: after RateUs destroys the end
        // screen, the reference compares equal to null.
        Assert.True(UserPrefs.isRatesUS && end == null);
        Assert.Equal(new[] { "MenusScene" }, Application.requestedLevels);
    }

    [Fact]
    public void RetryReloadsTheMissionAndRestartsTheTutorialsGameplayStep()
    {
        // Retry is expected to clear the slow-motion flag.
        UserPrefs.slowMoUse = true;
        end.Retry();
        // Retry enters LOADING; one frame later the first mission's scene is requested and the
        // state is GAMEPLAY.
        Assert.Equal(State.LOADING, Game.GetCurrentGameState());
        Frames(1);
        Assert.Equal(State.GAMEPLAY, Game.GetCurrentGameState());
        Assert.Equal(new[] { "Shark_Simulator_Day" }, Application.requestedLevels);
        Assert.False(UserPrefs.slowMoUse);
        Assert.Equal(Tutorial.GAME_PLAY_LOOK_AROUND, TutorialController.instance.currentState);
    }

    /// <summary>
    /// Selects a mission, completes it and waits for the complete panel, then returns that panel's
    /// manager so tests can read its labels.
    /// </summary>
    MissionCompleteMenuManager Complete(int mission)
    {
        UserPrefs.currentMissionNo = mission;
        Show(State.LEVELCOMPLETE);
        Frames(40);
        return end.MissionComplete.GetComponent<MissionCompleteMenuManager>();
    }

    int Number(MissionCompleteMenuManager complete, string label)
    {
        // Labels hold numbers as text; int.Parse throws if a label is not numeric.
        return int.Parse(At(complete.gameObject, label).GetComponent<UILabel>().text);
    }

    [Fact]
    public void MissionCompleteSavesItsRewardsAndUnlocksTheNextMission()
    {
        // Shield type 1 is set so that completing can be seen filling the shield to 100.
        UserPrefs.currentShieldType = 1;
        MissionCompleteMenuManager complete = Complete(1);
        // With the constructor's 4 of 4 hits, accuracy reads 100 and mission 1 pays 210 cash,
        // added to the 500 already saved.
        Assert.Equal(new[] { 100, 210, 10, 100 }, new[] { "Accuracy", "Cash", "Hits", "HeadShots" }.Select(l => Number(complete, l)));
        Assert.Equal(500 + 210, PlayerPrefs.GetInt("totalCash"));
        // XP grows by 110 from its starting 120.
        Assert.Equal(120 + 110, UserPrefs.totalXp);
        Assert.Equal(3, UserPrefs.starsOnMissions[0]);
        // Completing mission 1 marks it as played and unlocks mission 2 in environment 0.
        Assert.True(MissionScreenStatus.LevelIsPlayed(1, 0) && MissionScreenStatus.LevelIsUnlocked(2, 0));
        Assert.Equal(100, UserPrefs.shield);
        Assert.False(menu.hud.activeSelf);
        // Time stays frozen while the complete panel is up; OK later restores it to 1.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void MissionCompleteKeepsTheBestStarsAndUnlocksNothingAfterTheLast()
    {
        // Mission 10 is the last one of environment 0 and already has 3 saved stars.
        UserPrefs.starsOnMissions[9] = 3;
        Assert.Equal(280 + 60, Number(Complete(10), "Cash"));
        Assert.Equal(3, UserPrefs.starsOnMissions[9]);
        // No unlock follows the last mission, so the unlocked count does not change.
        Assert.Equal(0, UserPrefs.unlockedLevelsCount[0]);
    }

    [Fact]
    public void MissionCompleteOkAsksForARatingEveryFourthTimeOtherwiseGoesBack()
    {
        MissionCompleteMenuManager complete = Complete(1);
        // The counter is set after Complete, so this OK click counts as the fourth and opens the
        // RATEUS state and its first panel.
        Game.RateUsCount = 3;
        Click(complete.gameObject, "OK");
        Assert.Equal(State.RATEUS, Game.GetCurrentGameState());
        Assert.True(end.RateUsMenu_1.activeSelf);
        // With the tutorial done, the second OK goes back to MenusScene, saves the tutorial step
        // and restores time scale 1.
        TutorialController.instance.currentState = Tutorial.DONE;
        Click(complete.gameObject, "OK");
        Assert.Equal(new[] { "MenusScene" }, Application.requestedLevels);
        Assert.Equal((int)Tutorial.DONE, PlayerPrefs.GetInt("tutorialState"));
        Assert.Equal(1f, Time.timeScale);

        // RETRY from the complete panel resumes gameplay and records "0" as the second requested
        // level.
        Click(complete.gameObject, "RETRY");
        Assert.Equal(State.GAMEPLAY, Game.GetCurrentGameState());
        Assert.Equal("0", Application.requestedLevels[1]);
    }
}

/// <summary>
/// Starts on the main menu, which is where the interstitial callbacks are expected to be attached.
/// </summary>
public class InterstitialTests : GameTest
{
    List<string> events { get { return SingeltonBase<GAManager>.Instance.events; } }

    public InterstitialTests()
    {
        Scenes.Menus(menu);
        menu.showScreen(State.MAINMENU);
    }

    int Shown()
    {
        // Counts display events, so repeated availability callbacks can be checked for producing
        // only one interstitial.
        return events.FindAll(e => e == "TAPDAQ:DidDisplayInterstitial").Count;
    }

    [Fact]
    public void ShowsOneInterstitialOnTheMainMenuUntilThreeSecondsAfterItCloses()
    {
        // Two availability callbacks in a row show only one interstitial.
        Tapdaq.hasInterstitialsAvailableForOrientation("1");
        Tapdaq.hasInterstitialsAvailableForOrientation("1");
        Assert.Equal(1, Shown());
        Tapdaq.didCloseInterstitial();
        // 80 frames after closing are still within the wait, so no new interstitial shows; after
        // 20 more frames one does.
        Frames(80);
        Tapdaq.hasInterstitialsAvailableForOrientation("1");
        Assert.Equal(1, Shown());
        Frames(20);
        Tapdaq.hasInterstitialsAvailableForOrientation("1");
        Assert.Equal(2, Shown());
    }

    [Fact]
    public void ShowsNoneForTheOtherOrientationOrOffTheMainMenuAndStopsListeningWhenTheMainMenuCloses()
    {
        // Orientation "0" shows nothing, and neither does a callback received outside the main
        // menu.
        Tapdaq.hasInterstitialsAvailableForOrientation("0");
        Game.SetCurrentGameState(State.STORE);
        Tapdaq.hasInterstitialsAvailableForOrientation("1");
        Assert.Equal(0, Shown());
        // Clicks are still logged while the handlers are attached.
        Tapdaq.didClickInterstitial();
        Assert.Contains("TAPDAQ:DidClickInterstitial", events);

        // Leaving the main menu detaches both handlers, so the delegates become null.
        Show(State.STORE);
        events.Clear();
        Assert.Null(Tapdaq.didClickInterstitial);
        Assert.Null(Tapdaq.hasInterstitialsAvailableForOrientation);
    }
}
