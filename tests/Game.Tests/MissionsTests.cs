/*
 * Exercises the missions screen of the menus scene: mission selection, the recommended item
 * button, the energy and lock rules for PLAY, the static played and unlocked lookups, the loading
 * screen, and saving and reloading progress. Each fixture builds the menus scene and opens
 * MISSIONSSCREEN. Tests then change static UserPrefs values and call setStatus, setItemsStatus or
 * updateStatus so the screen reads them again, or they click objects by path. Moves between menus
 * are checked through GetCurrentGameState, and the loading screen passes control to the scene of
 * the mission.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class MissionsTests : GameTest
{
    readonly GameObject menus;

    public MissionsTests()
    {
        menus = Scenes.Menus(menu);
        Show(State.MISSIONSSCREEN);
    }

    [Fact]
    public void LevelButtonSelectsItsMissionOnlyOnTheMissionsScreen()
    {
        // A level button records its mission as current and as the last choice for environment 0,
        // and the screen stays open.
        Click(menus, "MissionsScreen/2");
        Assert.Equal(2, UserPrefs.currentMissionNo);
        Assert.Equal(2, UserPrefs.lastMissionSelected[0]);
        Assert.Equal(State.MISSIONSSCREEN, Game.GetCurrentGameState());

        // In any other state the same click is ignored, so mission 2 stays selected.
        Game.SetCurrentGameState(State.STORE);
        Click(menus, "MissionsScreen/3");
        Assert.Equal(2, UserPrefs.currentMissionNo);
        Assert.Equal(2, UserPrefs.lastMissionSelected[0]);
    }
}

public class MissionScreenTests : GameTest
{
    readonly GameObject menus;
    readonly MissionScreenStatus status;

    public MissionScreenTests()
    {
        menus = Scenes.Menus(menu);
        Show(State.MISSIONSSCREEN);
        // The status component drives the lock, select and item displays; tests call it directly
        // after changing prefs.
        status = At(menus, "MissionsScreen").GetComponent<MissionScreenStatus>();
    }

    string Text(string path)
    {
        return At(menus, "MissionsScreen/" + path).GetComponent<UILabel>().text;
    }

    bool Shown(string path)
    {
        // A sprite's enabled flag is what shows or hides the lock and select markers.
        return At(menus, "MissionsScreen/" + path).GetComponent<UISprite>().enabled;
    }

    List<object> Values()
    {
        // getValues returns what the item button left for the buy pop-up, or null when it left
        // nothing.
        return At(menus, "MissionsScreen").GetComponent<MissionsMenuManager>().getValues();
    }

    [Fact]
    public void FirstVisitMarksMissionOneAndGrantsWeaponOne()
    {
        // The first visit marks mission 1 as played and unlocked in environment 0 and saves the
        // counts as a comma list with one entry per environment.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { UserPrefs.playedLevels[0, 0], UserPrefs.playedLevelsCount[0], UserPrefs.unlockedLevels[0, 0], UserPrefs.unlockedLevelsCount[0] });
        Assert.Equal("1,0,0", PlayerPrefs.GetString("unlockedLevelsCount"));
        Assert.Equal(1, UserPrefs.unlockedWeaponsCount);
        Assert.Equal(new[] { 1 }, UserPrefs.selectedWeapons);
        // Mission 1 is unlocked and selected; mission 2 is locked and not selected.
        Assert.Equal(new[] { false, true, true, false }, new[] { Shown("1/lock"), Shown("1/select"), Shown("2/lock"), Shown("2/select") });
        // Mission 1 recommends weapon 1, which is already owned and worn, so no price is shown.
        Assert.Equal("gun1", At(menus, "MissionsScreen/ItemSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("Hunter", Text("Name"));
        Assert.False(At(menus, "MissionsScreen/ItemPrice").activeSelf);
        Assert.Equal("EQUIPPED", Text("ItemButton/Label"));
    }

    [Fact]
    public void RecommendedItemShowsItsPriceUntilItIsUnlockedOrWorn()
    {
        // Mission 2 recommends a weapon that is not owned yet, so the button offers BUY at 500 and
        // animates.
        UserPrefs.currentMissionNo = 2;
        status.setStatus();
        Assert.Equal(new[] { "Ranger", "500", "BUY" }, new[] { Text("Name"), Text("ItemPrice"), Text("ItemButton/Label") });
        Assert.True(At(menus, "MissionsScreen/ItemButton").GetComponent<AnimateButton>().enabled);
        // Owning the weapon (second slot filled and count 2) turns BUY into EQUIP and hides the
        // price.
        UserPrefs.unlockedWeapons[1] = 2;
        UserPrefs.unlockedWeaponsCount = 2;
        status.setItemsStatus();
        Assert.Equal("EQUIP", Text("ItemButton/Label"));
        Assert.False(At(menus, "MissionsScreen/ItemPrice").activeSelf);

        // In environment 2 the recommended item is a shield; wearing shield type 1 makes it
        // EQUIPPED.
        UserPrefs.currentEnvironmentNo = 2;
        UserPrefs.currentMissionNo = 1;
        status.setStatus();
        Assert.Equal(new[] { "Light Shield", "300", "BUY" }, new[] { Text("Name"), Text("ItemPrice"), Text("ItemButton/Label") });
        UserPrefs.currentShieldType = 1;
        status.setItemsStatus();
        Assert.Equal("EQUIPPED", Text("ItemButton/Label"));
        Assert.False(At(menus, "MissionsScreen/ItemPrice").activeSelf);
    }

    [Fact]
    public void PlayedAndUnlockedAnswerForTheEnvironmentAsked()
    {
        // Environment 1's lists hold mission numbers, and the count gives how many entries are
        // valid.
        UserPrefs.playedLevels[1, 0] = 1;
        UserPrefs.playedLevels[1, 1] = 3;
        UserPrefs.playedLevelsCount[1] = 2;
        UserPrefs.unlockedLevels[1, 0] = 2;
        UserPrefs.unlockedLevels[1, 1] = 3;
        UserPrefs.unlockedLevelsCount[1] = 2;
        Assert.True(MissionScreenStatus.LevelIsPlayed(3, 1));
        Assert.True(MissionScreenStatus.LevelIsUnlocked(3, 1));
        // The same mission is not played in environment 0, so the answer depends on the
        // environment passed.
        Assert.False(MissionScreenStatus.LevelIsPlayed(3, 0));
        // Mission 1 counts as unlocked in environment 2 even though its list is empty; mission 2
        // does not.
        Assert.True(MissionScreenStatus.LevelIsUnlocked(1, 2));
        Assert.False(MissionScreenStatus.LevelIsUnlocked(2, 2));
    }

    [Fact]
    public void UnlockAllUnlocksEveryMissionOnce()
    {
        // A second call changes nothing: counts stay at 10 for environment 0 and 9 for the others,
        // and the same values are saved.
        MissionScreenStatus.unlockAll();
        MissionScreenStatus.unlockAll();
        Assert.Equal(new[] { 10, 9, 9 }, UserPrefs.unlockedLevelsCount);
        Assert.True(UserPrefs.isUnlockAll);
        Assert.Equal("10,9,9", PlayerPrefs.GetString("unlockedLevelsCount"));
    }

    [Fact]
    public void ScreenRestoresTheLastMissionChosenInTheEnvironment()
    {
        UserPrefs.currentEnvironmentNo = 1;
        // Environment 1's last choice is 4; enabling a fresh missions screen restores it as the
        // current mission after one frame.
        UserPrefs.lastMissionSelected[1] = 4;
        Scenes.MissionsScreen(null).SetActive(true);
        Frames(1);
        Assert.Equal(4, UserPrefs.currentMissionNo);
    }

    [Fact]
    public void NavigationButtonsOpenTheirStates()
    {
        // Maps each button under MissionsScreen to the state it should open from MISSIONSSCREEN.
        AssertOpens(menus, State.MISSIONSSCREEN, "MissionsScreen", new Dictionary<string, State> { { "BACK", State.ENVIRONEMNTS }, { "ADDCASH", State.BANKSCREEN }, { "STORE", State.STORE } });
    }

    [Fact]
    public void PlayTakesEnergyAndStartsLoadingAnUnlockedMission()
    {
        // Weapon 2 goes in the first slot; playing makes it current as index 1 of the zero-based
        // weapon list.
        UserPrefs.selectedWeapons[0] = 2;
        MissionManager.totalKills = 4;
        // PLAY costs 10 energy (100 to 90), clears the kill count left from an earlier run and
        // starts loading mission 1.
        Click(menus, "MissionsScreen/PLAY");
        Assert.Equal(90, UserPrefs.energy);
        Assert.Equal(0, MissionManager.totalKills);
        Assert.Equal(State.LOADING, Game.GetCurrentGameState());
        Assert.Equal(1, UserPrefs.lastPlayedLevel);
        Assert.Equal(1, WeaponController.currentWeaponId);
        Assert.True(WeaponController.weaponsList[1].Active && !WeaponController.weaponsList[0].Active);
    }

    [Fact]
    public void PlayWithoutEnergyOrOnALockedMissionTakesNothing()
    {
        // 5 energy is below the cost, so nothing is spent, refillEnergy is raised and the screen
        // stays open.
        UserPrefs.energy = 5;
        Click(menus, "MissionsScreen/PLAY");
        Assert.Equal(5, UserPrefs.energy);
        Assert.True(MissionsMenuManager.refillEnergy);
        Assert.Equal(State.MISSIONSSCREEN, Game.GetCurrentGameState());

        UserPrefs.energy = 100;
        // Mission 3 is still locked, so PLAY opens UNLOCKMISSION and leaves the energy at 100.
        Click(menus, "MissionsScreen/3");
        Click(menus, "MissionsScreen/PLAY");
        Assert.Equal(100, UserPrefs.energy);
        Assert.Equal(State.UNLOCKMISSION, Game.GetCurrentGameState());
    }

    [Fact]
    public void BuyGunBuysOrEquipsTheRecommendedWeapon()
    {
        // On mission 1 the weapon is already worn, so the button leaves no values.
        Click(menus, "MissionsScreen/ItemButton");
        Assert.Null(Values());
        Click(menus, "MissionsScreen/2");
        Assert.Equal(new[] { true, false }, new[] { Shown("2/select"), Shown("1/select") });
        // For mission 2 the button leaves the weapon number, opens BUYWEAPON and flags the
        // purchase as coming from this screen.
        Click(menus, "MissionsScreen/ItemButton");
        Assert.Equal(new List<object> { 2 }, Values());
        Assert.Equal(State.BUYWEAPON, Game.GetCurrentGameState());
        Assert.True(MissionsMenuManager.isMissionScreenBuy);

        Show(State.MISSIONSSCREEN);
        UserPrefs.unlockedWeapons[1] = 2;
        UserPrefs.unlockedWeaponsCount = 2;
        // Once the weapon is owned, the same button equips it into the first slot.
        Click(menus, "MissionsScreen/ItemButton");
        Assert.Equal(2, UserPrefs.selectedWeapons[0]);
        Assert.Equal("EQUIPPED", Text("ItemButton/Label"));
    }

    [Fact]
    public void BuyGunLeavesHealthKitAndShieldValuesForTheBuyPopUp()
    {
        GameObject button = At(menus, "MissionsScreen/ItemButton");
        UISprite sprite = At(button, "Sprite").GetComponent<UISprite>();
        UserPrefs.currentEnvironmentNo = 1;
        status.setStatus();
        Click(menus, "MissionsScreen/ItemButton");
        // Environment 1 leaves item 6, the button, its sprite and 1 for the pop-up; environment 2
        // leaves item 9 with 20.
        Assert.Equal(new List<object> { 6, button, sprite, 1 }, Values());
        Assert.Equal(State.BUYEQUIPMENT, Game.GetCurrentGameState());

        Show(State.MISSIONSSCREEN);
        UserPrefs.currentEnvironmentNo = 2;
        status.setStatus();
        Click(menus, "MissionsScreen/ItemButton");
        Assert.Equal(new List<object> { 9, button, sprite, 20 }, Values());
        Assert.Equal(State.BUYEQUIPMENT, MissionsMenuManager.state);
    }

    [Fact]
    public void UpdateStatusRefreshesTheItemButton()
    {
        Click(menus, "MissionsScreen/2");
        UserPrefs.unlockedWeapons[1] = 2;
        UserPrefs.unlockedWeaponsCount = 2;
        // updateStatus reads ownership again, so the button shows EQUIP without selecting the
        // mission again.
        At(menus, "MissionsScreen").GetComponent<MissionsMenuManager>().updateStatus();
        Assert.Equal("EQUIP", Text("ItemButton/Label"));
    }

    [Fact]
    public void LoadingAsksForTheSceneOfTheMissionsEnvironment()
    {
        // Missions 1 to 3 map to these scenes in order, and only the third counts as outdoor for
        // sound.
        string[] scenes = { "Shark_Simulator_Day", "Subway_env", "Zombie Outdoor" };
        for (int mission = 1; mission <= 3; mission++)
        {
            UserPrefs.currentMissionNo = mission;
            // Each newly enabled loading screen requests one scene after a frame and enters
            // GAMEPLAY, so request i belongs to mission i+1.
            Scenes.LoadingScreen(null).SetActive(true);
            Frames(1);
            Assert.Equal(State.GAMEPLAY, Game.GetCurrentGameState());
            Assert.Equal(scenes[mission - 1], Application.requestedLevels[mission - 1]);
            Assert.Equal(mission == 3, SingeltonBase<SoundManager>.Instance.isOutDoor);
        }
        // The third analytics event is the start of mission 3.
        Assert.Equal("MissionStart:Mission3", SingeltonBase<GAManager>.Instance.events[2]);
    }

    [Fact]
    public void LoadingBarFollowsTheLoadAndReleasesTheSceneAtNinetyPercent()
    {
        // Ads are ignored, so the remove-ads button stays hidden.
        UserPrefs.isIgnoreAds = true;
        PlayerCapacityController.CapacityList.Add(new GameObject("Capacity"));
        Show(State.LOADING);
        UISlider bar = At(menus, "LoadingScreen/LoadingBar").GetComponent<UISlider>();
        List<float> values = new List<float>();
        // The bar reads 0.3, 0.6 and 0.9 on the first three frames, then 1 once the scene has been
        // released at 0.9.
        for (int i = 0; i < 4; i++)
        {
            Frames(1);
            values.Add((float)System.Math.Round(bar.value, 1));
        }
        Assert.Equal(new[] { 0.3f, 0.6f, 0.9f, 1f }, values);
        Assert.Equal("Shark_Simulator_Day", Application.loadedLevelName);
        Assert.False(At(menus, "LoadingScreen/RemoveAds").activeSelf);
        // Loading empties the capacity list that was filled above.
        Assert.Empty(PlayerCapacityController.CapacityList);

        AudioSource sound = SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>();
        // Clearing the list before disabling the loader isolates the "indoor" sound that plays
        // when it closes.
        sound.played.Clear();
        At(menus, "LoadingScreen").SetActive(false);
        Assert.Equal("indoor", sound.played[0].name);
    }

    [Fact]
    public void SavedProgressIsReadBackAfterTheValuesInMemoryAreLost()
    {
        UserPrefs.currentMissionNo = 4;
        UserPrefs.unlockedLevels[2, 3] = 7;
        UserPrefs.selectedWeapons[0] = 5;
        UserPrefs.levelTitle = "Hunter";
        UserPrefs.isRatesUS = true;
        Player.setPlayerGold(7);
        Player.tutorialState = 2;
        // Saves the prefs, then overwrites the values in memory and creates a fresh PlayerData, so
        // the asserts pass only if Load reads the saved values back.
        SingeltonBase<PlayerDataController>.Instance.Save();
        UserPrefs.currentMissionNo = 1;
        UserPrefs.unlockedLevels = new int[3, 10];
        UserPrefs.selectedWeapons = new[] { 1 };
        UserPrefs.levelTitle = "";
        UserPrefs.isRatesUS = false;
        PlayerData lost = new PlayerData();
        UserPrefs.Load();
        lost.Load();
        // setPlayerGold added 7 to the starting balance, and the total of 27 survives the reload.
        Assert.Equal(new object[] { 4, 7, 5, "Hunter", true, 27, 2 }, new object[] { UserPrefs.currentMissionNo, UserPrefs.unlockedLevels[2, 3],
            UserPrefs.selectedWeapons[0], UserPrefs.levelTitle, UserPrefs.isRatesUS, lost.getPlayerGold(), lost.tutorialState });
    }
}
