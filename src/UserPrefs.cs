/*
 * Keeps the player's progress and settings in static fields and moves them to and from
 * PlayerPrefs: ints go under their own names, bools as 1 or 0, and arrays as comma-joined strings.
 * The static constructor calls Load, so the first touch of any member fills every field from
 * storage or its starting value, and Save writes all of them back and then flushes PlayerPrefs.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's progress and settings. Save writes them to PlayerPrefs; Load reads them back, with
/// the starting values where nothing was saved.
/// </summary>
public static class UserPrefs
{
	public static int totalEnvironments = 3;
	/// <summary>
	/// Sets the number of mission columns: Load sizes playedLevels, unlockedLevels and
	/// starsOnMissions by the largest entry, so with 10, 10, 10 each grid is 3 by 10 and
	/// starsOnMissions has 10 slots.
	/// </summary>
	public static int[] totalMissions = { 10, 10, 10 };
	public static bool isAmazonBuild = false;

	public static int aimSensitivity;
	public static bool isSoundEnabled;
	public static int currentMissionNo, currentEnvironmentNo, lastPlayedLevel, totalLevelsPlayed;
	/// <summary>
	/// Per environment, the missions played and unlocked, in the order it happened.
	/// </summary>
	public static int[,] playedLevels, unlockedLevels;
	public static int[] playedLevelsCount, unlockedLevelsCount, lastMissionSelected, starsOnMissions;
	public static bool isUnlockAll, isMissionCompleted;
	public static int[] unlockedWeapons, selectedWeapons;
	public static int unlockedWeaponsCount, currentShieldType, shield, EquipedBinocolar, EquipedRadar;
	public static int levelNo;
	public static string levelTitle;
	public static int totalXp, totalCash, totalSkulls, energy, welcomeBackRewardLevel;
	public static bool isRatesUS, isFbFan, isTwitterAnnouncer, isIgnoreAds, slowMoUse;

	/// <summary>
	/// Static field initializers run before this body, so totalEnvironments and totalMissions are
	/// already set when Load reads them.
	/// </summary>
	static UserPrefs()
	{
		Load();
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("aimSensitivity", aimSensitivity);
		PlayerPrefs.SetInt("isSoundEnabled", isSoundEnabled ? 1 : 0);
		PlayerPrefs.SetInt("currentMissionNo", currentMissionNo);
		PlayerPrefs.SetInt("currentEnvironmentNo", currentEnvironmentNo);
		PlayerPrefs.SetInt("lastPlayedLevel", lastPlayedLevel);
		PlayerPrefs.SetInt("totalLevelsPlayed", totalLevelsPlayed);
		// Cast<int> walks the grid row by row, so the string lists environment 0's missions first;
		// loadGrid relies on that order to put each value back in its row.
		PlayerPrefs.SetString("playedLevels", string.Join(",", playedLevels.Cast<int>()));
		PlayerPrefs.SetString("unlockedLevels", string.Join(",", unlockedLevels.Cast<int>()));
		PlayerPrefs.SetString("playedLevelsCount", string.Join(",", playedLevelsCount));
		PlayerPrefs.SetString("unlockedLevelsCount", string.Join(",", unlockedLevelsCount));
		PlayerPrefs.SetString("lastMissionSelected", string.Join(",", lastMissionSelected));
		PlayerPrefs.SetString("starsOnMissions", string.Join(",", starsOnMissions));
		PlayerPrefs.SetInt("isUnlockAll", isUnlockAll ? 1 : 0);
		PlayerPrefs.SetInt("isMissionCompleted", isMissionCompleted ? 1 : 0);
		PlayerPrefs.SetString("unlockedWeapons", string.Join(",", unlockedWeapons));
		PlayerPrefs.SetString("selectedWeapons", string.Join(",", selectedWeapons));
		PlayerPrefs.SetInt("unlockedWeaponsCount", unlockedWeaponsCount);
		PlayerPrefs.SetInt("currentShieldType", currentShieldType);
		PlayerPrefs.SetInt("shield", shield);
		PlayerPrefs.SetInt("EquipedBinocolar", EquipedBinocolar);
		PlayerPrefs.SetInt("EquipedRadar", EquipedRadar);
		PlayerPrefs.SetInt("levelNo", levelNo);
		PlayerPrefs.SetString("levelTitle", levelTitle);
		PlayerPrefs.SetInt("totalXp", totalXp);
		PlayerPrefs.SetInt("totalCash", totalCash);
		PlayerPrefs.SetInt("totalSkulls", totalSkulls);
		PlayerPrefs.SetInt("energy", energy);
		PlayerPrefs.SetInt("welcomeBackRewardLevel", welcomeBackRewardLevel);
		PlayerPrefs.SetInt("isRatesUS", isRatesUS ? 1 : 0);
		PlayerPrefs.SetInt("isFbFan", isFbFan ? 1 : 0);
		PlayerPrefs.SetInt("isTwitterAnnouncer", isTwitterAnnouncer ? 1 : 0);
		PlayerPrefs.SetInt("isIgnoreAds", isIgnoreAds ? 1 : 0);
		PlayerPrefs.SetInt("slowMoUse", slowMoUse ? 1 : 0);
		// Without this flush the values set above may only reach storage when the application
		// quits.
		PlayerPrefs.Save();
	}

	public static void Load()
	{
		int missions = totalMissions.Max();
		aimSensitivity = PlayerPrefs.GetInt("aimSensitivity", 5);
		isSoundEnabled = PlayerPrefs.GetInt("isSoundEnabled", 1) == 1;
		currentMissionNo = PlayerPrefs.GetInt("currentMissionNo", 1);
		currentEnvironmentNo = PlayerPrefs.GetInt("currentEnvironmentNo", 0);
		lastPlayedLevel = PlayerPrefs.GetInt("lastPlayedLevel", 0);
		totalLevelsPlayed = PlayerPrefs.GetInt("totalLevelsPlayed", 0);
		playedLevels = loadGrid("playedLevels", missions);
		unlockedLevels = loadGrid("unlockedLevels", missions);
		playedLevelsCount = loadInts("playedLevelsCount", totalEnvironments, 0);
		unlockedLevelsCount = loadInts("unlockedLevelsCount", totalEnvironments, 0);
		lastMissionSelected = loadInts("lastMissionSelected", totalEnvironments, 1);
		starsOnMissions = loadInts("starsOnMissions", missions, 0);
		isUnlockAll = PlayerPrefs.GetInt("isUnlockAll", 0) == 1;
		isMissionCompleted = PlayerPrefs.GetInt("isMissionCompleted", 0) == 1;
		unlockedWeapons = loadInts("unlockedWeapons", WeaponController.weaponsCount, 0);
		// A fresh player has one selected weapon, weapon 1, while unlockedWeapons starts as
		// weaponsCount zeros with unlockedWeaponsCount 0.
		selectedWeapons = loadInts("selectedWeapons", 1, 1);
		unlockedWeaponsCount = PlayerPrefs.GetInt("unlockedWeaponsCount", 0);
		currentShieldType = PlayerPrefs.GetInt("currentShieldType", 0);
		shield = PlayerPrefs.GetInt("shield", 0);
		EquipedBinocolar = PlayerPrefs.GetInt("EquipedBinocolar", 0);
		EquipedRadar = PlayerPrefs.GetInt("EquipedRadar", 0);
		levelNo = PlayerPrefs.GetInt("levelNo", 1);
		levelTitle = PlayerPrefs.GetString("levelTitle", "Novice");
		totalXp = PlayerPrefs.GetInt("totalXp", 0);
		totalCash = PlayerPrefs.GetInt("totalCash", 500);
		totalSkulls = PlayerPrefs.GetInt("totalSkulls", 0);
		energy = PlayerPrefs.GetInt("energy", 100);
		welcomeBackRewardLevel = PlayerPrefs.GetInt("welcomeBackRewardLevel", 0);
		isRatesUS = PlayerPrefs.GetInt("isRatesUS", 0) == 1;
		isFbFan = PlayerPrefs.GetInt("isFbFan", 0) == 1;
		isTwitterAnnouncer = PlayerPrefs.GetInt("isTwitterAnnouncer", 0) == 1;
		isIgnoreAds = PlayerPrefs.GetInt("isIgnoreAds", 0) == 1;
		slowMoUse = PlayerPrefs.GetInt("slowMoUse", 0) == 1;
	}

	static int[] loadInts(string key, int length, int startValue)
	{
		string saved = PlayerPrefs.GetString(key, "");
		// A missing or empty key gives length copies of startValue; otherwise the saved list
		// decides the length, so "3,0,5" gives {3, 0, 5} whatever length says, and a piece that is
		// not a number makes int.Parse throw a FormatException.
		return saved == "" ? Enumerable.Repeat(startValue, length).ToArray() : saved.Split(',').Select(int.Parse).ToArray();
	}

	static int[,] loadGrid(string key, int missions)
	{
		int[] saved = loadInts(key, totalEnvironments * missions, 0);
		int[,] grid = new int[totalEnvironments, missions];
		// BlockCopy counts bytes, hence the sizeof(int) factor: 30 saved values copy 120 bytes and
		// fill row 0, then row 1, then row 2. A shorter list leaves the remaining cells 0; a
		// longer one makes BlockCopy throw an ArgumentException, and a list saved under a
		// different column count lands in shifted rows.
		System.Buffer.BlockCopy(saved, 0, grid, 0, saved.Length * sizeof(int));
		return grid;
	}
}
