/*
 * Builds the menu scenes and drives their buttons through OnClick messages and direct manager
 * calls. It checks the resulting game state, saved preferences, opened URLs, level requests, store
 * labels and the values each screen leaves for the next one. The shared constructor shows the main
 * menu, and the Show helper changes state and runs a frame, so each screen's start-up code has run
 * before it is clicked. Several tests depend on the state a screen was opened from: Back, OK and
 * Cancel choose their target from the earlier state. Purchases are answered by
 * InAppBilling.AnswerPaidForTests, which the base class resets to unpaid.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class MenuTests : GameTest
{
    readonly GameObject menus;

    public MenuTests()
    {
        menus = Scenes.Menus(menu);
        // The main menu is shown before the first frame, so every test starts with that screen
        // started.
        menu.showScreen(State.MAINMENU);
        Frames(1);
    }

    [Fact]
    public void MainMenuButtonsOpenTheirStatesOnlyOnTheMainMenu()
    {
        Assert.True(At(menus, "MainMenu/androidPanel").activeSelf);
        AssertOpens(menus, State.MAINMENU, "MainMenu", new Dictionary<string, State> { { "SETTINGS", State.SETTINGS }, { "ADDCASH", State.BANKSCREEN }, { "STORE", State.STORE }, { "MISSIONS", State.MISSIONSSCREEN } });
        Show(State.MAINMENU);
        // The state changes without the main menu screen being reshown, so a STORE click is
        // expected to be ignored because the current state is not MAINMENU.
        Game.SetCurrentGameState(State.SETTINGS);
        Click(menus, "MainMenu/STORE");
        Assert.Equal(State.SETTINGS, Game.GetCurrentGameState());
    }

    [Fact]
    public void SocialButtonsSetTheirFlagAndOpenTheirPages()
    {
        Click(menus, "MainMenu/FACEBOOK");
        Click(menus, "MainMenu/TWITTER");
        Click(menus, "MainMenu/MOREGAMES");
        UserPrefs.isAmazonBuild = true;
        // With the isAmazonBuild flag set, More Games opens a different store link. The fourth URL
        // is checked in click order.
        Click(menus, "MainMenu/MOREGAMES");
        Assert.True(UserPrefs.isFbFan && UserPrefs.isTwitterAnnouncer);
        Assert.Equal(new[] { "http://www.facebook.com/000000000000000", "http://www.twitter.com/Brilaro", "market://search?q=brilaro", "amzn://apps/android?s=com.brilaro" }, Application.openedURLs);
    }

    [Fact]
    public void AchievementsAndLeaderboardSignInFirstOffAmazonAndAreRefused()
    {
        int before = Social.localUser.signInRequests;
        Click(menus, "MainMenu/ACHIEVEMENT");
        Click(menus, "MainMenu/LEADERBOARD");
        UserPrefs.isAmazonBuild = true;
        // With the isAmazonBuild flag set, Achievements makes no sign-in request, so three clicks
        // add only two requests. Sign-in is always refused here, so nothing is shown.
        Click(menus, "MainMenu/ACHIEVEMENT");
        Assert.Equal(before + 2, Social.localUser.signInRequests);
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void FreeCashAsksForARewardedAdThatIsNotReady()
    {
        foreach (string button in new[] { "MainMenu/FREECASH", "StoreScreen/FREECASH", "MissionsScreen/FREECASH" })
        {
            // The flag is cleared before each button so that each screen has to set it for itself.
            UnityAdsHelper.isRewardedAd = false;
            Show(button.StartsWith("Main") ? State.MAINMENU : button.StartsWith("Store") ? State.STORE : State.MISSIONSSCREEN);
            Click(menus, button);
            Assert.True(UnityAdsHelper.isRewardedAd);
        }
        Assert.False(UnityAdsHelper.IsReady("rewardedVideoZone"));
    }

    [Fact]
    public void PlayMissionDirectlyEquipsTheSavedWeaponAndLoadsMissionThree()
    {
        // Saved weapon ids start at 1 while the weapons list starts at 0, so saved weapon 2
        // becomes current weapon 1.
        UserPrefs.selectedWeapons[0] = 2;
        At(menus, "MainMenu").GetComponent<MainMenuManager>().playMissionDirectly();
        Assert.Equal(1, WeaponController.currentWeaponId);
        Assert.True(WeaponController.weaponsList[1].Active);
        Assert.False(WeaponController.weaponsList[0].Active);
        Assert.Equal(3, UserPrefs.currentMissionNo);
        Assert.Equal(State.LOADING, Game.GetCurrentGameState());
    }

    string StoreLabel(string button)
    {
        return At(menus, "StoreScreen/" + button + "/Label").GetComponent<UILabel>().text;
    }

    [Fact]
    public void StoreNavigatesAndBackReturnsToItsOpener()
    {
        // Opening the missions screen before the store makes it the screen Back returns to.
        Show(State.MISSIONSSCREEN);
        Show(State.STORE);
        Click(menus, "StoreScreen/BACK");
        Assert.Equal(State.MISSIONSSCREEN, Game.GetCurrentGameState());
        AssertOpens(menus, State.STORE, "StoreScreen", new Dictionary<string, State> { { "HOME", State.MAINMENU }, { "BANK", State.BANKSCREEN }, { "MISSIONS", State.MISSIONSSCREEN } });
    }

    [Fact]
    public void StoreEquipSelectsAnUnlockedWeaponAndSendsALockedOneToBuy()
    {
        // With weapons 1 and 3 unlocked and weapon 1 selected by default, the labels read
        // EQUIPPED, BUY and EQUIP.
        UserPrefs.unlockedWeapons[0] = 1;
        UserPrefs.unlockedWeapons[1] = 3;
        UserPrefs.unlockedWeaponsCount = 2;
        Show(State.STORE);
        Assert.Equal(new[] { "EQUIPPED", "BUY", "EQUIP" }, new[] { StoreLabel("Weapon1"), StoreLabel("Weapon2"), StoreLabel("Weapon3") });

        Click(menus, "StoreScreen/Weapon3");
        Assert.Equal(3, UserPrefs.selectedWeapons[0]);
        Assert.Equal(new[] { "EQUIP", "EQUIPPED" }, new[] { StoreLabel("Weapon1"), StoreLabel("Weapon3") });

        // A locked weapon opens the buy screen and leaves its number, 4, as the only parameter.
        // The tutorial is then marked done.
        Click(menus, "StoreScreen/Weapon4");
        Assert.Equal(State.BUYWEAPON, Game.GetCurrentGameState());
        Assert.Equal(new List<object> { 4 }, At(menus, "StoreScreen").GetComponent<StoreMenuManager>().getValues());
        Assert.Equal((int)TutorialController.TutorialState.DONE, Player.tutorialState);
    }

    /// <summary>
    /// Every equipment button leaves four values for the buy screen, in this order: the index, the
    /// button, its sprite and the damage or amount.
    /// </summary>
    void BuyEquipment(string path, int index, int damage)
    {
        Show(State.STORE);
        Click(menus, path);
        GameObject button = At(menus, path);
        Assert.Equal(new List<object> { index, button, At(button, "Sprite").GetComponent<UISprite>(), damage }, At(menus, "StoreScreen").GetComponent<StoreMenuManager>().getValues());
        Assert.Equal(State.BUYEQUIPMENT, Game.GetCurrentGameState());
    }

    [Fact]
    public void StoreHealthKitAndShieldLeaveTheirValuesForTheBuyPopUp()
    {
        BuyEquipment("StoreScreen/HealthKit2", 7, 1);
        Assert.Equal((int)RadarController.BINOCOLAR_DEVICES.ADCANCE, UserPrefs.EquipedBinocolar);
        BuyEquipment("StoreScreen/ShieldSlot2/Shield2", 10, 40);
        Assert.Equal((int)RadarController.RADAR_DEVICES.BEEP_DISTANCE_DIRECTION, UserPrefs.EquipedRadar);

        Show(State.STORE);
        // Once its label reads EQUIP, the shield is treated as owned and the click stays on the
        // store instead of opening the buy screen.
        At(menus, "StoreScreen/ShieldSlot2/Shield2/Label").GetComponent<UILabel>().text = "EQUIP";
        Click(menus, "StoreScreen/ShieldSlot2/Shield2");
        Assert.Equal(State.STORE, Game.GetCurrentGameState());
    }

    [Fact]
    public void StoreUpdateStatusShowsAWeaponUnlockedElsewhere()
    {
        Show(State.STORE);
        UserPrefs.unlockedWeapons[0] = 2;
        UserPrefs.unlockedWeaponsCount = 1;
        // Preferences changed while the store is open are not shown until updateStatus rereads
        // them.
        At(menus, "StoreScreen").GetComponent<StoreMenuManager>().updateStatus();
        Assert.Equal("EQUIP", StoreLabel("Weapon2"));
    }

    [Fact]
    public void ThankyouOkGoesOnByWhereThePurchaseCameFrom()
    {
        // Pairs of the state before the purchase and the state that OK should lead to. Only a
        // purchase made from gameplay keeps the thank-you screen open.
        var cases = new[] { new[] { State.GAMEPLAY, State.BUYPACKAGE }, new[] { State.STORE, State.STORE }, new[] { State.SETTINGS, State.ENVIRONEMNTS } };
        foreach (State[] c in cases)
        {
            Show(c[0]);
            Show(State.BUYWEAPON);
            At(menus, "ThankyouScreen").SetActive(true);
            Frames(1);
            Click(menus, "ThankyouScreen/OK");
            Assert.Equal(c[1], Game.GetCurrentGameState());
            Assert.Equal(c[1] == State.BUYPACKAGE, At(menus, "ThankyouScreen").activeSelf);
        }
    }

    [Fact]
    public void UnlockMissionPaysItsPriceAndGoesBackToTheMissionsWhenTheCashIsThereElseOpensTheStore()
    {
        // Unlocking mission 2 costs 20. With 19 cash the unlock fails, the cash is unchanged and
        // the store opens. With 500, cash falls to 480, the level unlocks and the new total is
        // saved to PlayerPrefs.
        UserPrefs.currentMissionNo = 2;
        Show(State.UNLOCKMISSION);
        UserPrefs.totalCash = 19;
        Click(menus, "UnlockMissionScreen/OK");
        Assert.Equal(19, UserPrefs.totalCash);
        Assert.False(MissionScreenStatus.LevelIsUnlocked(2, 0));
        Assert.Equal(State.STORE, Game.GetCurrentGameState());

        UserPrefs.totalCash = 500;
        Show(State.UNLOCKMISSION);
        Click(menus, "UnlockMissionScreen/OK");
        Assert.Equal(480, UserPrefs.totalCash);
        Assert.True(MissionScreenStatus.LevelIsUnlocked(2, 0));
        Assert.Equal(480, PlayerPrefs.GetInt("totalCash"));
        Assert.Equal(State.MISSIONSSCREEN, Game.GetCurrentGameState());
    }

    [Fact]
    public void UnlockMissionCancelReloadsTheMenusOrOpensTheMainMenuFromInit()
    {
        Show(State.UNLOCKMISSION);
        Click(menus, "UnlockMissionScreen/CANCEL");
        // Cancel requests the menus scene by name instead of changing state.
        Assert.Equal(new[] { "MenusScene" }, Application.requestedLevels);

        // When the screen was opened from INIT, Cancel goes to the main menu instead of reloading
        // the scene.
        Game.SetCurrentGameState(State.INIT);
        Show(State.UNLOCKMISSION);
        Click(menus, "UnlockMissionScreen/CANCEL");
        Assert.Equal(State.MAINMENU, Game.GetCurrentGameState());
    }

    [Fact]
    public void UnlockAllEpisodesBuysOnlyWhenPaidAndCancelGoesBack()
    {
        Show(State.SETTINGS);
        // The screen reads an array and an unlock button from the shared parameters. An empty
        // array is given here.
        menu.ParameterValues = new List<object> { new GameObject[0], new GameObject("UnlockAllButton") };
        At(menus, "UnlockAllScreen").SetActive(true);
        Frames(1);
        Click(menus, "UnlockAllScreen/BUY_ALL_EPISODES");
        Assert.False(UserPrefs.isUnlockAll);
        Assert.False(MissionScreenStatus.LevelIsUnlocked(10, 2));

        // Once purchases are answered as paid, missions 1 to 10 of all three environments unlock.
        InAppBilling.AnswerPaidForTests(true);
        Click(menus, "UnlockAllScreen/BUY_ALL_EPISODES");
        Assert.True(UserPrefs.isUnlockAll);
        for (int env = 0; env < 3; env++)
            for (int mission = 1; mission <= 10; mission++)
                Assert.True(MissionScreenStatus.LevelIsUnlocked(mission, env));

        Click(menus, "UnlockAllScreen/CANCEL");
        Assert.Equal(State.MAINMENU, Game.GetCurrentGameState());
        Assert.False(At(menus, "UnlockAllScreen").activeSelf);
    }

    [Fact]
    public void WelcomeBackPaysItsRewardOnceAndRefreshesTheMainMenu()
    {
        // The starting saved data gives 500 cash and 20 gold. At reward level 0 the welcome screen
        // offers 200 cash and 5 gold.
        Assert.Equal("500", At(menus, "MainMenu/Cash").GetComponent<UILabel>().text);
        Assert.Equal("20", At(menus, "MainMenu/Gold").GetComponent<UILabel>().text);
        GameObject welcome = At(menus, "WelcomeBack");
        welcome.SetActive(true);
        Frames(1);
        Assert.Equal("200", At(welcome, "Cash").GetComponent<UILabel>().text);
        Assert.Equal("5", At(welcome, "Gold").GetComponent<UILabel>().text);

        // okay pays the reward, so cash becomes 700 and gold becomes 25, with the gold saved under
        // "gold". It then raises the reward level to 1, hides the screen and refreshes the main
        // menu labels.
        welcome.GetComponent<WelcomeBackMenuManager>().okay();
        Assert.Equal(700, UserPrefs.totalCash);
        Assert.Equal(25, Player.getPlayerGold());
        Assert.Equal(25, PlayerPrefs.GetInt("gold"));
        Assert.Equal(1, UserPrefs.welcomeBackRewardLevel);
        Assert.False(welcome.activeSelf);
        Assert.Equal("700", At(menus, "MainMenu/Cash").GetComponent<UILabel>().text);
        Assert.Equal("25", At(menus, "MainMenu/Gold").GetComponent<UILabel>().text);
    }

    [Fact]
    public void WelcomeBackShowsAndPaysNothingFromLevelTwo()
    {
        // At level 2 or above the screen shows no reward, and okay changes neither the cash nor
        // the level.
        UserPrefs.welcomeBackRewardLevel = 2;
        GameObject welcome = At(menus, "WelcomeBack");
        welcome.SetActive(true);
        Frames(1);
        welcome.GetComponent<WelcomeBackMenuManager>().okay();
        Assert.Equal("", At(welcome, "Cash").GetComponent<UILabel>().text);
        Assert.Equal(500, UserPrefs.totalCash);
        Assert.Equal(2, UserPrefs.welcomeBackRewardLevel);
    }

    [Fact]
    public void AimSensitivitySliderShowsAndStoresTheSavedValue()
    {
        vp_UITouchLook look = Scenes.Node("TouchLook").AddComponent<vp_UITouchLook>();
        // A saved value of 0 is shown as 0.1 on the slider, but the saved value stays 0 until the
        // slider moves.
        UserPrefs.aimSensitivity = 0;
        Show(State.SETTINGS);
        UISlider slider = At(menus, "SettingsScreen/Slider").GetComponent<UISlider>();
        Assert.Equal(0.1f, slider.value);
        Assert.Equal(0, UserPrefs.aimSensitivity);

        // The slider scales by ten: 0.55 stores 5, not 6. The touch look's sensitivity is updated
        // along with it.
        slider.value = 0.55f;
        Assert.Equal(5, UserPrefs.aimSensitivity);
        Assert.Equal(5f, look.sensitivity);
    }

    [Fact]
    public void AimSensitivityStepsByTwoWithinItsBounds()
    {
        Show(State.SETTINGS);
        AimSenitivityController sensitivity = At(menus, "SettingsScreen/Slider").GetComponent<AimSenitivityController>();
        // Steps are 2 and are clamped to the range 1 to 10. Going up from 9 gives 10, and going
        // down from 1 stays at 1. A value of 1 shows as 0.1 on the slider.
        UserPrefs.aimSensitivity = 9;
        sensitivity.increaseSesitivity();
        Assert.Equal(10, UserPrefs.aimSensitivity);
        UserPrefs.aimSensitivity = 1;
        sensitivity.decreaseSesitivity();
        Assert.Equal(1, UserPrefs.aimSensitivity);
        Assert.Equal(0.1f, At(menus, "SettingsScreen/Slider").GetComponent<UISlider>().value);

        // The subtract and add buttons use the same stepping and clamping: 5 goes down to 3, and 9
        // goes up to 10.
        Click(menus, "SettingsScreen/SubtractSprite");
        Assert.Equal(1, UserPrefs.aimSensitivity);
        UserPrefs.aimSensitivity = 5;
        Click(menus, "SettingsScreen/SubtractSprite");
        Assert.Equal(3, UserPrefs.aimSensitivity);
        UserPrefs.aimSensitivity = 9;
        Click(menus, "SettingsScreen/AddSprite");
        Assert.Equal(10, UserPrefs.aimSensitivity);
    }
}
