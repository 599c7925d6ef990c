using UnityEngine;

/// <summary>
/// The store's view of the player's items: which weapons are unlocked and selected, which shield
/// is worn, and the label of each weapon button.
/// </summary>
public class StoreMenuStatus : MonoBehaviour {

	/// <summary>
	/// The store's weapon buttons, weapon 1 first.
	/// </summary>
	public GameObject[] weaponButtons;
	/// <summary>
	/// The missions screen, whose setItemButton gives a button its EQUIPPED, EQUIP or BUY look.
	/// </summary>
	public MissionScreenStatus missionScreenStatus;

	void Start () {
		SetStatusOfWeapons();
	}

	public static bool IsWeaponUnlocked(int weaponNo)
	{
		for (int i = 0; i < UserPrefs.unlockedWeaponsCount; i++)
			if (UserPrefs.unlockedWeapons[i] == weaponNo)
				return true;
		return false;
	}

	public static bool IsWeaponSelected(int weaponNo)
	{
		return System.Array.IndexOf(UserPrefs.selectedWeapons, weaponNo) >= 0;
	}

	/// <summary>
	/// Shields are numbered from 1; currentShieldType 0 means none is worn.
	/// </summary>
	public static bool IsShieldSelected(int shieldNo)
	{
		return shieldNo > 0 && UserPrefs.currentShieldType == shieldNo;
	}

	public void SetStatusOfWeapons()
	{
		for (int i = 0; i < weaponButtons.Length; i++)
			missionScreenStatus.setItemButton(UserPrefs.currentMissionNo, i + 1, weaponButtons[i]);
	}

	public void switchOffTutorialState()
	{
		SingeltonBase<PlayerDataController>.Instance.playerData.tutorialState = TutorialController.TutorialState.DONE.GetHashCode();
		SingeltonBase<PlayerDataController>.Instance.Save();
	}
}
