using System.Linq;

/// <summary>
/// The mission table and the counts of the mission being played.
/// </summary>
public static class MissionManager
{
	/// <summary>
	/// A weapon is recommended in the first environment, a health kit in the second, a shield in
	/// the third.
	/// </summary>
	public static Mission[] mission = Enumerable.Range(0, UserPrefs.totalMissions.Max()).Select(i => new Mission(
		10 * (i + 1), 10, 100 + 20 * i, new int[] {
			i % WeaponController.weaponsCount + 1,
			WeaponController.weaponsCount + i % WeaponController.healthKitCount + 1,
			WeaponController.weaponsCount + WeaponController.healthKitCount + i % WeaponController.shieldsCount + 1 })).ToArray();

	public static int totalHits, totalShots, headShots, totalKills;
	public static bool LastBullet;

	public static void IncrimentHeadShot()
	{
		headShots++;
	}

	public static void IncrimentTotalKills()
	{
		totalKills++;
	}

	public static void ResetCurrentMissionStats()
	{
		totalHits = 0;
		totalShots = 0;
		headShots = 0;
		totalKills = 0;
	}
}
