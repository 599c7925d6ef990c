using System.Collections.Generic;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, the starting saved data and the managers of the game.
/// </summary>
public abstract class GameTest
{
    protected readonly MenuManager menu;

    protected GameTest()
    {
        Engine.Reset();
        UserPrefs.Load();
        UserPrefs.isAmazonBuild = false;
        MissionManager.ResetCurrentMissionStats();
        GameManager.isGameOver = false;
        MissionsMenuManager.refillEnergy = false;
        InAppBilling.AnswerPaidForTests(false);
        menu = Scenes.Managers();
        Frames(1);
    }

    protected static GameManager Game { get { return SingeltonBase<GameManager>.Instance; } }
    protected static PlayerData Player { get { return SingeltonBase<PlayerDataController>.Instance.playerData; } }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.RunFrame();
    }

    protected static GameObject At(GameObject root, string path)
    {
        return root.transform.Find(path).gameObject;
    }

    /// <summary>A click on a button, as the UI kit sends it.</summary>
    protected static void Click(GameObject root, string path)
    {
        At(root, path).SendMessage("OnClick");
    }

    /// <summary>Changes to the state and runs a frame, so its screen starts.</summary>
    protected static void Show(State state)
    {
        Game.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, state);
        Frames(1);
    }

    /// <summary>Each button of the screen, clicked while its state is shown, opens its own state.</summary>
    protected static void AssertOpens(GameObject root, State shown, string screen, Dictionary<string, State> opens)
    {
        foreach (var open in opens)
        {
            Show(shown);
            Click(root, screen + "/" + open.Key);
            Assert.Equal(open.Value, Game.GetCurrentGameState());
        }
    }
}
