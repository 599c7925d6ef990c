namespace ButtonNames
{
	/// <summary>
	/// The buttons the screens switch on.
	/// </summary>
	public enum ButtonName
	{
		OK, CANCEL, BUY_ALL_EPISODES, HOME, BACK, BANK, MISSIONS, EQUIP, BUYHEALTHKIT, BUYSHIELD, FREECASH, LEVEL,
		ADDCASH, PLAY, STORE, BUYGUN, ACHIEVEMENT, FACEBOOK, LEADERBOARD, MOREGAMES, TWITTER, SETTINGS, NEXT, RETRY
	}
}
