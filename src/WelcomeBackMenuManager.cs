/*
 * Shows and grants a tiered welcome-back reward. Start fills the cash and gold labels from the
 * reward entry at the player's current tier. okay passes that reward to the player data, saves it,
 * advances the tier, hides the popup and refreshes the main menu. Once the tier reaches the end of
 * the reward table, nothing is shown or granted.
 */
using UnityEngine;

public class WelcomeBackMenuManager : MonoBehaviour {
	
	public UILabel cash,gold;
	public GameObject Main;
	// Use this for initialization
	void Start () {
		if(UserPrefs.welcomeBackRewardLevel<Constants.welcomBackRewards.Length)
		{
			cash.text = Constants.welcomBackRewards[UserPrefs.welcomeBackRewardLevel].cashAmount+string.Empty;
			gold.text = Constants.welcomBackRewards[UserPrefs.welcomeBackRewardLevel].GoldAmount+string.Empty;
		}
	}


	public void okay(){
		
		if(UserPrefs.welcomeBackRewardLevel<Constants.welcomBackRewards.Length){
			SingeltonBase<PlayerDataController>.Instance.playerData.setPlayerGold (Constants.welcomBackRewards[UserPrefs.welcomeBackRewardLevel].GoldAmount);
			SingeltonBase<PlayerDataController>.Instance.playerData.setPlayerCash(Constants.welcomBackRewards[UserPrefs.welcomeBackRewardLevel].cashAmount);
			SingeltonBase<PlayerDataController>.Instance.Save ();
			// Advancing the tier means the next welcome-back offers the next entry in the table.
			UserPrefs.welcomeBackRewardLevel++;
		}
		
		gameObject.SetActive (false);
		Main.GetComponent<MainMenuManager> ().RefreshPlayerData();
	}
	
}
