using UnityEngine;

/// <summary>
/// Keeps the game's state: each change plays its sound and has MenuManager show the new state's
/// screen. Also spends cash and energy and talks to the sign-in service.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum GameState
	{
		INIT, MAINMENU, SETTINGS, BANKSCREEN, STORE, ENVIRONEMNTS, MISSIONSSCREEN, UNLOCKMISSION, BUYWEAPON, BUYEQUIPMENT,
		BUYPACKAGE, LOADING, GAMEPLAY, LASTBULLETANIMATION, REVIVE, LEVELFAIL, LEVELCOMPLETE, RATEUS, LEVELUP
	}

	public enum SoundState { BUTTONCLICKSOUND, GAMEPLAYSOUND, GLASS_BREAKING_SOUND }

	public static bool isGameOver;
	public int RateUsCount;
	GameState currentState = GameState.INIT;
	GameState previousState = GameState.INIT;

	void Awake()
	{
		UserPrefs.Load();
		SingeltonBase<PlayerDataController>.Instance.playerData.Load();
	}

	public void ChangeState(SoundState sound)
	{
		SingeltonBase<SoundManager>.Instance.PlaySound(sound);
	}

	public void ChangeState(SoundState sound, GameState state)
	{
		ChangeState(sound);
		previousState = currentState;
		currentState = state;
		SingeltonBase<MenuManager>.Instance.showScreen(state);
	}

	/// <summary>
	/// Sets the state without showing anything and without changing the previous one.
	/// </summary>
	public void SetCurrentGameState(GameState state)
	{
		currentState = state;
	}

	public GameState GetCurrentGameState()
	{
		return currentState;
	}

	public GameState GetPreviousGameState()
	{
		return previousState;
	}

	public bool SubtractCash(int amount)
	{
		return subtract(ref UserPrefs.totalCash, amount);
	}

	public bool SubtractEnergy(int amount)
	{
		return subtract(ref UserPrefs.energy, amount);
	}

	/// <summary>
	/// Takes the amount and saves, or changes nothing and answers false when there is not enough.
	/// </summary>
	static bool subtract(ref int balance, int amount)
	{
		if (balance < amount)
			return false;
		balance -= amount;
		UserPrefs.Save();
		return true;
	}

	public void GoogleSignIn()
	{
		Social.localUser.Authenticate(success => Debug.Log(success ? "Signed in" : "Sign-in refused"));
	}

	public void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// Reports the achievements whose flags are set.
	/// </summary>
	public void SubmitAchievement()
	{
		if (UserPrefs.isFbFan)
			reportAchievement("FACEBOOK_FAN");
		if (UserPrefs.isTwitterAnnouncer)
			reportAchievement("TWITTER_ANNOUNCER");
		if (UserPrefs.isRatesUS)
			reportAchievement("RATED_US");
	}

	void reportAchievement(string id)
	{
		Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + id + (success ? " reported" : " not reported")));
	}
}
