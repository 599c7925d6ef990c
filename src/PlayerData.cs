using UnityEngine;

/// <summary>
/// The player's gold and progress beside UserPrefs; the player's cash is UserPrefs.totalCash.
/// </summary>
public class PlayerData
{
	public bool isDoubleCash;
	public int lastCompletedLevel;
	public int tutorialState;
	int gold;

	public int getPlayerGold()
	{
		return gold;
	}

	/// <summary>
	/// Adds the amount; a negative amount takes gold away.
	/// </summary>
	public void setPlayerGold(int amount)
	{
		gold += amount;
	}

	public void setPlayerCash(int amount)
	{
		UserPrefs.totalCash += amount;
	}

	public void Save()
	{
		PlayerPrefs.SetInt("isDoubleCash", isDoubleCash ? 1 : 0);
		PlayerPrefs.SetInt("lastCompletedLevel", lastCompletedLevel);
		PlayerPrefs.SetInt("tutorialState", tutorialState);
		PlayerPrefs.SetInt("gold", gold);
		UserPrefs.Save();
	}

	public void Load()
	{
		isDoubleCash = PlayerPrefs.GetInt("isDoubleCash", 0) == 1;
		lastCompletedLevel = PlayerPrefs.GetInt("lastCompletedLevel", 0);
		tutorialState = PlayerPrefs.GetInt("tutorialState", 0);
		gold = PlayerPrefs.GetInt("gold", 20);
	}
}
