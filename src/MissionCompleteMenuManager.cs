/*
 * Scores a finished mission when the screen starts, then pauses the game until a button is
 * pressed. Start works out accuracy, XP and cash from MissionManager's hit and head-shot counts
 * and animates the result labels. setMissionsStatus then records the level as played, keeps its
 * best star rating and unlocks the next mission, and saveTotalValues adds the earnings to
 * UserPrefs. Accuracy has to be set before setMissionsStatus runs, because the stars are derived
 * from it. OK and RETRY both set the time scale back to 1 before they leave the screen.
 */
using UnityEngine;
using MenuManagerEnums;
using ButtonNames;

public class MissionCompleteMenuManager : IMenuManager
{

    #region Variables
    private int xp;
    private int accuracy;
    private int hits;
    private int cash;
    public GameObject accuracyLabel;
    public GameObject cashLabel;
    public GameObject headShotsLabel;
    public GameObject hitsLabel;

    #endregion

    #region Unity-Builtin Methods

    private void Start()
    {
        // Mission 1 forces 10 hits out of 10 shots, so it always goes through the scoring branch,
        // where its accuracy is also pinned to 100.
        if (UserPrefs.currentMissionNo == 1)
        {
            MissionManager.totalHits = 10;
            MissionManager.totalShots = 10;
        }

        if (MissionManager.totalHits != 0)
        {
            // Head shots are worth 75 and other hits 50, and each share is taken with integer
            // division. For example, 10 hits with 4 head shots gives 4*75/10 = 30 plus 6*50/10 =
            // 30, so accuracy is 60.
            accuracy = Mathf.RoundToInt((MissionManager.headShots * 75 / MissionManager.totalHits) + ((MissionManager.totalHits - MissionManager.headShots) * 50 / MissionManager.totalHits));
            if (accuracy > 100 || UserPrefs.currentMissionNo == 1)
            {
                accuracy = 100;
            }

            // Continuing the example, XP is 60 + 10 + 4*2 = 78, and that XP is also added on top
            // of the mission's cash reward.
            xp = Mathf.RoundToInt(accuracy + 10 + (MissionManager.headShots * 2));
            cash = MissionManager.mission[UserPrefs.currentMissionNo - 1].cashToEarn + xp;
        }

        else
        {
            // With no hits, accuracy and XP stay 0 and only the base cash is paid.
            cash = MissionManager.mission[UserPrefs.currentMissionNo - 1].cashToEarn;
        }
        hits = MissionManager.totalHits;

        // Any shield type other than 0 is refilled to 100 and saved.
        if (UserPrefs.currentShieldType != 0)
        {
            UserPrefs.shield = 100;
            UserPrefs.Save();
        }

        startLabelCounter(accuracyLabel, accuracy);
        startLabelCounter(cashLabel, cash);
        startLabelCounter(headShotsLabel, MissionManager.mission[UserPrefs.currentMissionNo - 1].cashToEarn);
        startLabelCounter(hitsLabel, hits);

        setMissionsStatus();
        saveTotalValues();
        sendReferenceToMenuManager();

        SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
        // The pause is scheduled through Invoke rather than set directly, so Time.timeScale
        // becomes 0 after Start has returned.
        Invoke("setTimeScale", 0f);
    }

    private void setTimeScale()
    {
        Time.timeScale = 0f;
    }

    #endregion

    #region Methods

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionCompleteMenuManager, gameObject);
    }


    override public void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonName.OK:
                {
                    Time.timeScale = 1;
                    UserPrefs.isMissionCompleted = true;
                    // On every fourth OK press (the count reaching 4, 8, 12 and so on), the
                    // rate-us screen is shown instead of the menu, unless the player has already
                    // rated.
                    SingeltonBase<GameManager>.Instance.RateUsCount++;
                    if (SingeltonBase<GameManager>.Instance.RateUsCount % 4 == 0 && !UserPrefs.isRatesUS)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
                    }
                    else
                    {
                        if (UserPrefs.currentMissionNo == 2)
                        {
                            SingeltonBase<MenuManager>.Instance.destroyScreen(SingeltonBase<GameManager>.Instance.GetCurrentGameState());
                        }

                        Application.LoadLevelAsync("MenusScene");
                        Resources.UnloadUnusedAssets();
                        setTutorialStatus();

                    }
                    break;
                }
            case ButtonName.RETRY:
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
                    // Reloads the current scene. The time scale is set back to 1 here because
                    // Start paused the game.
                    Application.LoadLevel(Application.loadedLevel);
                    Time.timeScale = 1;
                    break;
                }
        }
    }

    public void setTutorialStatus()
    {
        SingeltonBase<PlayerDataController>.Instance.playerData.tutorialState = TutorialController.instance.currentState.GetHashCode();
        SingeltonBase<PlayerDataController>.Instance.Save();
    }

    public void setMissionsStatus()
    {
        if (!MissionScreenStatus.LevelIsPlayed(UserPrefs.currentMissionNo, UserPrefs.currentEnvironmentNo))
        {
            // Appends the mission to the environment's played list at the next free slot and bumps
            // the counts. The guard above makes sure each mission is recorded only once.
            UserPrefs.playedLevels[UserPrefs.currentEnvironmentNo, UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo;
            UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo] += 1;
            UserPrefs.totalLevelsPlayed += 1;
        }

        // Stars are accuracy/25, clamped to 1..3. An accuracy of 60 gives 2 stars, and 100 gives
        // 4, which becomes 3. Mission 1 always gets 3.
        int stars = accuracy / 25;
        stars = (stars >= 4) ? 3 : stars;
        stars = (stars <= 0) ? 1 : stars;
        stars = (UserPrefs.currentMissionNo == 1) ? 3 : stars;
        // Keeps only the best rating, so a lower score never replaces a stored one.
        UserPrefs.starsOnMissions[UserPrefs.currentMissionNo - 1] = (UserPrefs.starsOnMissions[UserPrefs.currentMissionNo - 1] < stars) ? stars : UserPrefs.starsOnMissions[UserPrefs.currentMissionNo - 1];

        // Unlocks currentMissionNo + 1 by appending it to the environment's unlocked list. This is
        // skipped when that mission is already unlocked or when this is the environment's last
        // mission.
        if (!MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo + 1, UserPrefs.currentEnvironmentNo) && UserPrefs.currentMissionNo != UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo])
        {
            UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo, UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo + 1;
            UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo] += 1;
        }
    }

    void startLabelCounter(GameObject label, float value)
    {
        label.GetComponent<CounterAnimation>().StartCounter((long)value, 0);
    }

    private void saveTotalValues()
    {
        UserPrefs.totalCash += cash;
        UserPrefs.totalXp += xp;
        // Skulls are half the head shots, rounded down, so 5 head shots give 2.
        UserPrefs.totalSkulls += Mathf.FloorToInt(MissionManager.headShots / 2);
        UserPrefs.Save();
    }

    #endregion
}
