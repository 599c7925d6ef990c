/*
 * Handles button clicks on the store screen through onClickFunction, after Start registers this
 * object with MenuManager. Navigation buttons switch the game state through GameManager. Purchase
 * buttons first fill ParameterValues with an item index and related objects, then move to a buy
 * state. getValues hands that list out. Item numbers come from the last character of the button's
 * name, which must be a digit or int.Parse throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreMenuManager : IMenuManager {

	/// <summary>
	/// Set by BUYSHIELD to the game state that was previous at the time of the click.
	/// </summary>
	public static GameManager.GameState state;
    public  List<System.Object> ParameterValues;
    public static bool isStateSet=false;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Cleared each time the store starts.
		MissionsMenuManager.isMissionScreenBuy =false;
		sendReferenceToMenuManager ();
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		
	}
	
	/// <summary>
	/// Sends the reference to menu manager.
	/// </summary>
	void sendReferenceToMenuManager()
	{
		MenuManager.Instance.register (MenuManagerEnums.MenuManager.StoreMenuManager,this.gameObject);
		
	}

    public void FreeDeals() {

        if (UserPrefs.isAmazonBuild)
        {
        }
        else
        {
        }
    }
    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        UISprite btnSprite;
        int gun1Damage;
        switch (btnName)
        {
            case ButtonNames.ButtonName.HOME:
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
                break;
            case ButtonNames.ButtonName.BACK:
                BackActionListner();
                break;
            case ButtonNames.ButtonName.BANK:
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
                break;
            case ButtonNames.ButtonName.MISSIONS:
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
                break;
            case ButtonNames.ButtonName.EQUIP:
                {
                    // A button named "equip3", for example, gives weapon number 3.
                    int no = int.Parse(btn.gameObject.name[btn.gameObject.name.Length - 1].ToString());
                    // An owned weapon that is not selected becomes the weapon in slot 0; the
                    // choice is saved and the weapon list redrawn. A weapon that is owned and
                    // already selected does nothing.
                    if (StoreMenuStatus.IsWeaponUnlocked(no) && !StoreMenuStatus.IsWeaponSelected(no))
                    {
                        UserPrefs.selectedWeapons[0] = no;
                        UserPrefs.Save();
                        gameObject.GetComponent<StoreMenuStatus>().SetStatusOfWeapons();
                    }
                    else if (!(StoreMenuStatus.IsWeaponUnlocked(no)) && !(StoreMenuStatus.IsWeaponSelected(no)))
                    {
                        // A locked weapon passes its number to the buy flow; getValues returns
                        // this list, so it is replaced before the state change.
                        ParameterValues = new List<System.Object>();
                        ParameterValues.Add(no);
                     
                        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.BUYWEAPON);
                        StoreMenuStatus status = FindObjectOfType(typeof(StoreMenuStatus)) as StoreMenuStatus;
                        if (status)
                        {
                            status.switchOffTutorialState();
                        }
                    }
                }
                break;
            case ButtonNames.ButtonName.BUYHEALTHKIT:
                {
                    int no = int.Parse(btn.gameObject.name[btn.gameObject.name.Length - 1].ToString());
                    btnSprite = btn.GetComponentInChildren<UISprite>();
                    ParameterValues = new List<System.Object>();
                    // Builds a zero-based index that places health kits right after the weapons.
                    // With 5 weapons, kit 1 becomes index 5. The list then holds the index, the
                    // button, its sprite and the value 1.
                    ParameterValues.Add(no + WeaponController.weaponsCount - 1);
                    ParameterValues.Add(btn);
                    ParameterValues.Add(btnSprite);
                    ParameterValues.Add(1);

                    GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.BUYEQUIPMENT);
                    StoreMenuStatus status = FindObjectOfType(typeof(StoreMenuStatus)) as StoreMenuStatus;
                    if (status)
                    {
                        status.switchOffTutorialState();
                    }
                    Debug.LogError("Reminder Remove Test Code");
                    if (no == 1) UserPrefs.EquipedBinocolar = RadarController.BINOCOLAR_DEVICES.BASIC.GetHashCode();
                    else if (no == 2) UserPrefs.EquipedBinocolar = RadarController.BINOCOLAR_DEVICES.ADCANCE.GetHashCode();
                }
                break;
            case ButtonNames.ButtonName.BUYSHIELD:
                {
                    UILabel btnLabel = btn.GetComponentInChildren<UILabel>();
                    UISprite btnSpriteName = btn.GetComponentInChildren<UISprite>();
                    // Reads an integer from the sibling label "gun1Damage" under the button's
                    // parent. This happens before the label check, so it runs on every click.
                    gun1Damage = int.Parse(btn.transform.parent.Find("gun1Damage").gameObject.GetComponent<UILabel>().text);
                    state = GameManager.Instance.GetPreviousGameState();
                    // Only a button labelled "BUY" starts a purchase; other labels do nothing
                    // beyond the reads above.
                    if (btnLabel.text == "BUY")
                    {
                        int no = int.Parse(btn.gameObject.name[btn.gameObject.name.Length - 1].ToString());
                        ParameterValues = new List<System.Object>();
                        // Shields come after the weapons and health kits in the same zero-based
                        // index.
                        ParameterValues.Add(no + (WeaponController.weaponsCount + WeaponController.healthKitCount) - 1);
                        ParameterValues.Add(btn);
                        ParameterValues.Add(btnSpriteName);
                        ParameterValues.Add(gun1Damage);

                        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.BUYEQUIPMENT);
                        Debug.LogError("Reminder Remove Test Code");
                        if (no == 1) UserPrefs.EquipedRadar = RadarController.RADAR_DEVICES.BEEP_DISTANCE.GetHashCode();
                        else if (no == 2) UserPrefs.EquipedRadar = RadarController.RADAR_DEVICES.BEEP_DISTANCE_DIRECTION.GetHashCode();
                        else if (no == 3) UserPrefs.EquipedRadar = RadarController.RADAR_DEVICES.ADVANCE.GetHashCode();
                    }
                
                }
                break;
            case ButtonNames.ButtonName.FREECASH:
                // The rewarded flag is set before the ad is shown.
                UnityAdsHelper.isRewardedAd = true;
                UnityAdsHelper.ShowAd("rewardedVideoZone");
                break;
        }
    }
	public void BackActionListner(){
		// Goes back to whatever state was active before the store.
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
		
    }
    public void updateStatus()
    {
        gameObject.GetComponent<StoreMenuStatus>().SetStatusOfWeapons();

    }
    /// <summary>
    /// Returns the list stored by the last purchase click, since each such click replaces it.
    /// </summary>
    public List<System.Object> getValues()
    {
        return ParameterValues;
    }

}
