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
        Click(menus, "MissionsScreen/2");
        Assert.Equal(2, UserPrefs.currentMissionNo);
        Assert.Equal(2, UserPrefs.lastMissionSelected[0]);
        Assert.Equal(State.MISSIONSSCREEN, Game.GetCurrentGameState());

        Game.SetCurrentGameState(State.STORE);
        Click(menus, "MissionsScreen/3");
        Assert.Equal(2, UserPrefs.currentMissionNo);
        Assert.Equal(2, UserPrefs.lastMissionSelected[0]);
    }
}
