/*
 * Handles the mission-select screen. Start registers the screen with MenuManager and makes the
 * environment's last selected mission the current one. Button presses are handled only while the
 * game is in MISSIONSSCREEN. Choosing a level saves it; Play equips the selected weapon and starts
 * the mission if it is unlocked and its energy cost can be paid; the recommended-item button
 * either equips the item or opens a buy screen. The buy screens' arguments are placed in
 * ParameterValues, which getValues returns, just before ChangeState is called.
 */
using System.Collections.Generic;
using UnityEngine;
using MenuManagerEnums;
using ButtonNames;

public class MissionsMenuManager : IMenuManager
{
    #region Variables

    /// <summary>
    /// Set when a purchase is started from this screen's recommended-item button.
    /// </summary>
    public static bool isMissionScreenBuy = false;
    /// <summary>
    /// Set when Play finds that SubtractEnergy refused the mission's energy cost.
    /// </summary>
    public static bool refillEnergy = false;
    public static GameManager.GameState state;
    public List<object> ParameterValues;

    #endregion

    #region Unity-Builtin Methods

    private void Start()
    {
        sendReferenceToMenuManager();
        // Restores the mission last chosen in the current environment.
        UserPrefs.currentMissionNo = UserPrefs.lastMissionSelected[UserPrefs.currentEnvironmentNo];
    }

    private void Update()
    {

    }

    #endregion

    #region Methods

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionsMenuManager, gameObject);
    }

    #region Derived Methods

    override public void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MISSIONSSCREEN)
        {
            switch (btnName)
            {
                case ButtonName.LEVEL:
                    // The button's object name is its mission number. int.Parse throws a
                    // FormatException if the name is not an integer.
                    UserPrefs.currentMissionNo = int.Parse(btn.transform.name);
                    UserPrefs.lastMissionSelected[UserPrefs.currentEnvironmentNo] = UserPrefs.currentMissionNo;
                    UserPrefs.Save();
                    gameObject.GetComponent<MissionScreenStatus>().setStatus();
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
                    break;

                case ButtonName.BACK:
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.ENVIRONEMNTS);
                    break;

                case ButtonName.ADDCASH:
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
                    break;

                case ButtonName.PLAY:
                    // selectedWeapons[0] is a 1-based id and currentWeaponId is 0-based. An id of
                    // 3 gives currentWeaponId 2, and the loop leaves only weaponsList[2] active.
                    WeaponController.currentWeaponId = UserPrefs.selectedWeapons[0] - 1;

                    for (int i = 0; i < WeaponController.weaponsList.Length; ++i)
                    {
                        if (i + 1 == UserPrefs.selectedWeapons[0])
                        {
                            WeaponController.weaponsList[i].Active = true;
                        }

                        else
                        {
                            WeaponController.weaponsList[i].Active = false;
                        }
                    }

                    if (MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo, UserPrefs.currentEnvironmentNo))
                    {
                        // SubtractEnergy's result picks the branch. On success the mission stats
                        // are reset and loading begins; otherwise only refillEnergy is set.
                        if (SingeltonBase<GameManager>.Instance.SubtractEnergy(MissionManager.mission[UserPrefs.currentMissionNo - 1].energyToConsume))
                        {
                            MissionManager.ResetCurrentMissionStats();
                            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
                            UserPrefs.lastPlayedLevel = UserPrefs.currentMissionNo;
                        }

                        else
                        {
                            refillEnergy = true;
                        }

                    }

                    else
                    {
                        // A locked mission opens the unlock screen instead.
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCKMISSION);
                    }


                    break;

                case ButtonName.STORE:
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
                    }
                    break;

                case ButtonName.BUYGUN:
                    {
                        // A button that already reads EQUIPPED does nothing.
                        if (btn.transform.GetComponentInChildren<UILabel>().text == "EQUIPPED")
                            break;

                        isMissionScreenBuy = true;
                        int currentMissionNo = UserPrefs.currentMissionNo;
                        // The recommended item is chosen per environment, and its id range decides
                        // what kind of item it is. With 10 weapons and 3 health kits, ids 1-10 are
                        // weapons, 11-13 are health kits, and 14 and up are shields.
                        int recommendItemId = MissionManager.mission[currentMissionNo - 1].recommendedItems[UserPrefs.currentEnvironmentNo];
                        if (recommendItemId <= WeaponController.weaponsCount)
                        {
                            // A weapon that is neither unlocked nor selected opens the weapon
                            // purchase with its id. Otherwise it is equipped directly as the first
                            // selected weapon, saved, and the screen is refreshed.
                            if (!StoreMenuStatus.IsWeaponUnlocked(recommendItemId) && !StoreMenuStatus.IsWeaponSelected(recommendItemId))
                            {
                                ParameterValues = new List<object>();
                                ParameterValues.Add(recommendItemId);
                                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYWEAPON);
                            }

                            else
                            {
                                UserPrefs.selectedWeapons[0] = recommendItemId;
                                UserPrefs.Save();
                                gameObject.GetComponent<MissionScreenStatus>().setStatus();
                            }
                        }

                        else if (recommendItemId <= WeaponController.weaponsCount + WeaponController.healthKitCount)
                        {
                            UISprite healthKitSprite = btn.GetComponentInChildren<UISprite>();
                            ParameterValues = new List<object>();
                            // Health kits pass the 0-based item index, the button, its sprite and
                            // the value 1.
                            ParameterValues.Add(recommendItemId - 1);
                            ParameterValues.Add(btn);
                            ParameterValues.Add(healthKitSprite);
                            ParameterValues.Add(1);
                            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);
                        }

                        else
                        {
                            UILabel attackText = btn.GetComponentInChildren<UILabel>();
                            UISprite btnSprite = btn.GetComponentInChildren<UISprite>();
                            // The item at this index must be a Shield. Otherwise the as-cast
                            // yields null and reading Damage throws.
                            Shield shield = WeaponController.itemsList[recommendItemId - 1] as Shield;
                            int attackVal = shield.Damage;
                            // The previous game state is stored in the static state field before
                            // switching to the buy screen.
                            state = SingeltonBase<GameManager>.Instance.GetPreviousGameState();
                            ParameterValues = new List<object>();
                            ParameterValues.Add(recommendItemId - 1);
                            ParameterValues.Add(btn);
                            ParameterValues.Add(btnSprite);
                            ParameterValues.Add(attackVal);
                            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);
                        }
                    }
                    break;
                case ButtonName.FREECASH:
                    UnityAdsHelper.isRewardedAd = true;
                    UnityAdsHelper.ShowAd("rewardedVideoZone");
                    break;
            }
        }


    }

    #endregion

    public void updateStatus()
    {
        // Refreshes the item display through MissionScreenStatus.
        gameObject.GetComponent<MissionScreenStatus>().setItemsStatus();
    }

    #region Getter Setters

    public List<object> getValues()
    {
        return ParameterValues;
    }

    #endregion

    #endregion
}
