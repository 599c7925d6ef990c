/*
 * Sets up the mission selection screen for the current environment: the lock and selection state
 * of each mission button, and the recommended item with its price and its buy or equip button.
 * Start first seeds UserPrefs when its counts are zero. It marks mission 1 as played and unlocked
 * and weapon 1 as unlocked and selected. Then setStatus caches the mission and item numbers that
 * the other set methods read, so it must run before them. The static helpers search the
 * per-environment played and unlocked lists; UnlockMissionMenuManager also uses them to test and
 * record missions.
 */
using UnityEngine;

public class MissionScreenStatus : MonoBehaviour {

	public GameObject[] levels;
	public MissionStatsController missionStatsController;

	public GameObject MissionName, ItemSprite, ItemButton,CashSprite,CashHolder,ItemPrice,Name;
	/// <summary>
	/// Both values are 1-based and filled by setStatus; setItemsStatus reads them.
	/// </summary>
	int MissionNo,ItemNo;
	void Start () {

        // A zero count means nothing is recorded yet for this environment, so mission 1 is added
        // to both lists and each count moves to 1.
        if (UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo] == 0)
        {
            UserPrefs.playedLevels[UserPrefs.currentEnvironmentNo, 0] = 1;
            UserPrefs.playedLevelsCount[UserPrefs.currentEnvironmentNo]++;
            UserPrefs.unlockedLevels[UserPrefs.currentEnvironmentNo, 0] = 1;
            UserPrefs.unlockedLevelsCount[UserPrefs.currentEnvironmentNo]++;
            UserPrefs.Save();
        }
        if (UserPrefs.unlockedWeaponsCount == 0)
        {
            UserPrefs.unlockedWeapons[0] = 1;
            UserPrefs.unlockedWeaponsCount = 1;
            // Replaces the whole selection with a single-element array holding weapon 1.
            UserPrefs.selectedWeapons = new int[1]{1};
            UserPrefs.Save();
        }

        setStatus();
	}
	public void setStatus(){
		MissionNo=UserPrefs.currentMissionNo;
		// recommendedItems holds one item number per environment for each mission.
		ItemNo=MissionManager.mission[MissionNo-1].recommendedItems[UserPrefs.currentEnvironmentNo];
		setMissionDetails();
		setStatusOfRecommendedItems();
		setItemsStatus();
	}
	
	public void setItemsStatus(){
		
		setPrice ();
		setItemButton(MissionNo,ItemNo,ItemButton);
	}
	private void setStatusOfRecommendedItems(){
		ItemSprite.GetComponent<UISprite>().spriteName=WeaponController.itemsSprites[MissionManager.mission[MissionNo-1].recommendedItems[UserPrefs.currentEnvironmentNo]-1];
        ItemSprite.GetComponent<UISprite>().MakePixelPerfect();
    }
    private void setMissionDetails()
    {
		// levels[i] is the button for mission i+1, and sprite names are built from that number.
		// For example, mission 3 uses "3-up" and "3-press".
		for (int i=0;i<levels.Length;i++)
		{
			if(LevelIsUnlocked(i+1,UserPrefs.currentEnvironmentNo))
			{
				// The following if/else overwrites the button's enabled state and sprites, so for
				// an unlocked mission only the hidden lock remains from this branch.
				levels[i].transform.FindChild("lock").GetComponent<UISprite>().enabled=false;
				levels[i].GetComponent<UIImageButton>().pressedSprite=(i+1)+"-up";
				levels[i].GetComponent<UIImageButton>().hoverSprite=(i+1)+"-up";
				levels[i].GetComponent<UIImageButton>().enabled=false;
			}
			// The current mission shows its selection marker and has its button disabled. Every
			// other mission is enabled with its press sprites.
			if (i+1==UserPrefs.currentMissionNo)
			{
				levels[i].transform.FindChild("select").GetComponent<UISprite>().enabled=true;
				levels[i].GetComponent<UIImageButton>().pressedSprite=(i+1)+"-up";
				levels[i].GetComponent<UIImageButton>().hoverSprite=(i+1)+"-up";
				levels[i].GetComponent<UIImageButton>().enabled=false;
			}
			else
			{
				levels[i].transform.FindChild("select").GetComponent<UISprite>().enabled=false;
				levels[i].GetComponent<UIImageButton>().enabled=true;
				levels[i].GetComponent<UIImageButton>().pressedSprite=(i+1)+"-press";
				levels[i].GetComponent<UIImageButton>().hoverSprite=(i+1)+"-press";
			}
		}     
	}
	
	public void setItemButton(int missionNo, int itemNo,GameObject Btn){
		UIImageButton btn=Btn.GetComponent<UIImageButton>();
		
		// && binds tighter than ||: the item shows as equipped if it is the selected weapon, or if
		// it is a shield (numbered after the weapons and health kits) that is selected.
		if(StoreMenuStatus.IsWeaponSelected (itemNo)||StoreMenuStatus.IsShieldSelected (itemNo-(WeaponController.healthKitCount+WeaponController.weaponsCount))&&itemNo>WeaponController.healthKitCount+WeaponController.weaponsCount)
		{
			// All three button states use the same sprite, and the attention animation and iTween
			// are stopped.
			Btn.GetComponentInChildren<UILabel>().text = "EQUIPPED";
			Btn.GetComponentInChildren<UISprite>().spriteName="equipped-up";
			Btn.GetComponentInChildren<UISprite> ().MakePixelPerfect ();
			btn.normalSprite="equipped-up";
			btn.hoverSprite="equipped-up";
			btn.pressedSprite="equipped-up";
			if(Btn.GetComponent<AnimateButton>()){
				Btn.GetComponent<AnimateButton>().enabled=false;
			}
			if(Btn.GetComponent<iTween>()){
				Btn.GetComponent<iTween>().enabled=false;
			}
		}
		else if(StoreMenuStatus.IsWeaponUnlocked (itemNo))	
		{
			Btn.GetComponentInChildren<UILabel>().text = "EQUIP";
			Btn.GetComponentInChildren<UISprite>().spriteName="equip-up";
			Btn.GetComponentInChildren<UISprite>().MakePixelPerfect();
			btn.normalSprite="equip-up";
			btn.hoverSprite="equip-up";
			btn.pressedSprite="equip-p";
			if(Btn.GetComponent<AnimateButton>()){
				Btn.GetComponent<AnimateButton>().enabled=false;
			}
			if(Btn.GetComponent<iTween>()){
				Btn.GetComponent<iTween>().enabled=false;
			}
		}
		else{
			// Only the BUY state turns AnimateButton back on; iTween stays in whatever state it
			// was left.
			if(Btn.GetComponent<AnimateButton>()){
				Btn.GetComponent<AnimateButton>().enabled=true;
			}
			Btn.GetComponentInChildren<UILabel>().text = "BUY";
			Btn.GetComponentInChildren<UISprite>().spriteName="buy-up";
			Btn.GetComponentInChildren<UISprite> ().MakePixelPerfect ();
			btn.normalSprite="buy-up";
			btn.hoverSprite="buy-up";
			btn.pressedSprite="buy-press";
		}
	}
	private void setPrice(){
		int itemNo=MissionManager.mission[MissionNo-1].recommendedItems[UserPrefs.currentEnvironmentNo];
		// The shield number is the item number minus all weapons and health kits. With 5 weapons
		// and 2 health kits, item 9 would be checked as shield 2.
		if(StoreMenuStatus.IsWeaponUnlocked (itemNo)
			||StoreMenuStatus.IsShieldSelected (itemNo-(WeaponController.healthKitCount+WeaponController.weaponsCount))
			)
		{
			ItemPrice.SetActive(false);
			if(CashSprite!=null)
				CashSprite.SetActive(false);
			if(CashHolder!=null)
				CashHolder.SetActive(false);
			
		}
		else{
			ItemPrice.SetActive(true);
			ItemPrice.GetComponent<UILabel>().text =WeaponController.itemsList[itemNo-1].Price.ToString();
			CashSprite.SetActive(true);
			CashHolder.SetActive(true);
		}
		// The item name is shown whether or not the price is hidden.
		Name.GetComponent<UILabel>().text =""+WeaponController.itemsList[itemNo-1].Name;
		
	}
	
	public static bool LevelIsPlayed(int levelNo,int environmentNo)
    {
        // Checks only the first playedLevelsCount entries of the environment's row, which are the
        // ones filled so far.
        for (int i = 0; i < UserPrefs.playedLevelsCount[environmentNo]; i++)
        {
            if (UserPrefs.playedLevels[environmentNo, i] == levelNo)
            {
                return true;
            }
        }
        return false;
    }

    public static bool LevelIsUnlocked(int levelNo, int environmentNo)
    {
		// Mission 1 counts as unlocked even if it is not in the stored list.
		if(levelNo==1)
		{
			return true;
		}
        for (int i = 0; i < UserPrefs.unlockedLevelsCount[environmentNo]; i++)
        {
            if (UserPrefs.unlockedLevels[environmentNo,i]==(levelNo))
            {
                return true;
            }
        }
        return false;
    }

	public static void unlockAll(){
		for(int i=0;i<UserPrefs.totalEnvironments;i++){
			for(int j=0;j<UserPrefs.totalMissions[i];j++){
				// Missions already unlocked are skipped, which includes mission 1 through the rule
				// above, so no mission number is appended twice.
				if(!MissionScreenStatus.LevelIsUnlocked(j+1,i)&&j!=UserPrefs.totalMissions[i]){
					UserPrefs.unlockedLevels[i,UserPrefs.unlockedLevelsCount[i]]=j+1;
					UserPrefs.unlockedLevelsCount[i]++;
				}
			}
		}
		// The flag and all the appended entries are saved together in one call.
		UserPrefs.isUnlockAll = true;
		UserPrefs.Save();
	}

}
