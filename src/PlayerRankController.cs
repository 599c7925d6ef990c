using UnityEngine;

/// <summary>
/// Turns a mission's results into experience and shows the level-up screen when the player goes
/// up a level.
/// </summary>
public class PlayerRankController : SingeltonBase<PlayerRankController>
{
	/// <summary>
	/// Accuracy is the share of shots that hit, in percent: each percent earns 1 XP, each kill 10.
	/// </summary>
	public void calculatePlayerExperiencePoints(int accuracy, int kills)
	{
		UserPrefs.totalXp += accuracy + kills * 10;
	}

	/// <summary>
	/// Asks the LevelManager that lives through scene loads whether the XP reached a new level.
	/// </summary>
	public void RankUpCheck()
	{
		GameObject levelManager = GameObject.Find("LevelManager");
		if (levelManager && levelManager.GetComponent<LevelManager>().IsLevelUp())
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELUP);
	}
}
