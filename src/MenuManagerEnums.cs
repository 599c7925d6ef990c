namespace MenuManagerEnums
{
	/// <summary>
	/// The names the screens register under with MenuManager.
	/// </summary>
	public enum MenuManager
	{
		MainMenuManager, MissionsMenuManager, StoreMenuManager, ThankyouMenuManager, UnlockMissionMenuManager,
		UnlockAllEpisodesMenuManager, MissionCompleteMenuManager, MissionFailMenuManager
	}
}
