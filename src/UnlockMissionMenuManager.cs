using UnityEngine;

public class UnlockMissionMenuManager : IMenuManager {

	/// <summary>
	/// Start this instance.
	/// </summary>
	// Use this for initialization
	void Start () 
    {
		sendReferenceToMenuManager ();
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Sends the reference to menu manager.
	/// </summary>
	void sendReferenceToMenuManager()
    {
        MenuManager.Instance.register(MenuManagerEnums.MenuManager.UnlockMissionMenuManager, this.gameObject);
	}
	
	/// <summary>
	/// Ons the click function. Switch between game states.
	/// </summary>
	/// <param name="btnName">Name of the button.</param>
	/// <param name="btn">Button Type GameObject.</param>
    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.CANCEL:
                // Cancel reloads the menus scene unless the screen was opened from INIT, in which
                // case it goes to the main menu.
                if (GameManager.Instance.GetPreviousGameState() != GameManager.GameState.INIT)
                {
                    Application.LoadLevelAsync("MenusScene");
                }
                else
                {
                    GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);

                }
                break;
            case ButtonNames.ButtonName.OK:
                bool missionUnlocked = unlockMissionIfEnoughCash();
                // Back to the missions after the unlock; too little cash opens the store instead.
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, missionUnlocked ? GameManager.GameState.MISSIONSSCREEN : GameManager.GameState.STORE);
                break;
        }
    }
    public bool unlockMissionIfEnoughCash_()
    {
        // Check if player has enough cash to unlock this mission else give him out of cahs message
        // if yes the deduct the mission unlock value from total cash and buy it

        if (GameManager.Instance.SubtractCash(MissionManager.mission[UserPrefs.currentMissionNo - 1].gold))
        {
            if (!MissionScreenStatus.LevelIsPlayed(UserPrefs.currentMissionNo, UserPrefs.currentEnvironmentNo))
            {
                // Appends at the current count, so the count always marks the next free column of
                // the per-environment array.
                UserPrefs.playedLevels[UserPrefs.currentEnvironmentNo, UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo;
                UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]++;
            }
            // && binds tighter than ||, so this condition reads as "next level locked" OR
            // ("current level locked" AND "coming from INIT").
            if (!MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo + 1, UserPrefs.currentEnvironmentNo) || !MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo, UserPrefs.currentEnvironmentNo) && GameManager.Instance.GetPreviousGameState() == GameManager.GameState.INIT)
            {
                Debug.Log("Current Mission " + GameManager.Instance.GetPreviousGameState());
                if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.INIT)
                {
                    UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo, UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo;
                    UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
                }
                else
                {
                    // On the last mission there is no next level to unlock, so currentMissionNo is
                    // clamped to the total and the purchase still counts as done.
                    if (UserPrefs.currentMissionNo >= UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo])
                    {
                        UserPrefs.currentMissionNo = UserPrefs.totalMissions[UserPrefs.currentEnvironmentNo];
                        return true;
                    }
                    UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo, UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo + 1;
                    UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
                    UserPrefs.currentMissionNo++;
                }
            }
            return true;
        }
        else
        {

            // Flags the store to open next so the player can get more cash.
            SwitchScene.loadStoreMenu = true;
            return false;
        }
    }
    public bool unlockMissionIfEnoughCash()
    {
        // Check if player has enough cash to unlock this mission else give him out of cahs message
        // if yes the deduct the mission unlock value from total cash and buy it
        if (GameManager.Instance.SubtractCash(MissionManager.mission[UserPrefs.currentMissionNo - 1].gold))
        {
            UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo, UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]] = UserPrefs.currentMissionNo;
            UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
            return true;
        }
        else
        {
            return false;
        }
    }
}
