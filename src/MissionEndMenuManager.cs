/*
 * Runs the end-of-mission panel, which is set up each time its object is enabled. OnEnable reads
 * the game state and shows the failure, completion or revive panel. Failure and completion go
 * through setFailActive or setCompleteActive; these wait in real time, restore the time scale,
 * show the panels and then credit gold. On the revive panel the player can watch a rewarded video
 * or pay gold. Paying resumes play through MenuManager, while Die falls back to the failure path.
 * deactiveAllScreens runs before any panel is shown, so only one set is visible at a time.
 */
using UnityEngine;
using System.Collections;
using MenuManagerEnums;
using ButtonNames;
using System.Collections.Generic;

public class MissionEndMenuManager : IMenuManager
{
    #region Variables

    /// <summary>
    /// Set only when the completion panel is shown. Continue offers the rate-us prompt only while
    /// this is true, and clears it after showing the prompt once.
    /// </summary>
    private bool isGameCompleted;
    public GameObject MissionEndScreen;
    public static bool isRevivePlayer = false;

    private int zombieKilledNumber;
    private int comboKillNumber;
    private int cash;
    private int gold;

    private int accuracy;
    private bool iscounter;

    public GameObject zombieKilled;
    public GameObject missionCompleteBonus;
    public GameObject totalGold;
    public GameObject totalCash;
    public UILabel goldvalue;

    public GameObject MissionEnd;

    public GameObject MissionComplete;
    public GameObject MissionFail;

    public GameObject MissionCompleteLoading;
    public GameObject MissionFailLoading;
    public static bool IS_REVIEW_PLAYER_SHOWN = false;

    public GameObject ReviveMenu;
    public GameObject RateUsMenu_1;
    public GameObject RateUsMenu_2;

    public GameObject BG;
    public GameObject bloodParticles;
    public GameObject fire;

    public UISprite watchVideo;
    public UISprite GoldSprite;

    /// <summary>
    /// Multiplier for gold rewards: 1, or 2 when the player data has double cash.
    /// </summary>
    private int doubleCash = 1;
    #endregion

    #region Unity-Builtin Methods

    private void Start()
    {
    }

    void OnEnable()
    {
        if (SingeltonBase<PlayerDataController>.Instance.playerData.isDoubleCash)
            doubleCash = 2;
        // The share of shots that hit, in percent; 0 when no shot was fired.
        accuracy = MissionManager.totalShots == 0 ? 0 : MissionManager.totalHits * 100 / MissionManager.totalShots;
        isGameCompleted = false;
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELFAIL)
        {

            if (GameObject.FindGameObjectWithTag("DAN"))
                GameObject.FindGameObjectWithTag("DAN").SetActive(false);
            deactiveAllScreens();
            // The 0.01 s wait is measured in real time inside the coroutine, so it finishes even
            // if the time scale is 0 when the screen opens.
            StartCoroutine(setFailActive(0.01f));
            // A failed first mission during the tutorial sends the tutorial back to its main-menu
            // play step and stores that step in the player data.
            if (UserPrefs.currentMissionNo == 1 && TutorialController.instance.currentState != TutorialController.TutorialState.DONE)
            {
                TutorialController.instance.currentState = TutorialController.TutorialState.MAIN_MENU_PLAY;
                SingeltonBase<PlayerDataController>.Instance.playerData.tutorialState = TutorialController.instance.currentState.GetHashCode();
            }

            SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionFail:Mission" + UserPrefs.currentMissionNo);

            GameManager.isGameOver = true;
        }
        else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELCOMPLETE)
        {

            deactiveAllScreens();
            if (GameObject.FindGameObjectWithTag("DAN"))
                GameObject.FindGameObjectWithTag("DAN").SetActive(false);
            StartCoroutine(setCompleteActive(0.01f));
            // lastCompletedLevel advances only when this mission is at or past it. With
            // lastCompletedLevel at 3, finishing mission 3 makes it 4, while replaying mission 2
            // leaves it unchanged.
            if (UserPrefs.currentMissionNo >= SingeltonBase<PlayerDataController>.Instance.playerData.lastCompletedLevel)
                SingeltonBase<PlayerDataController>.Instance.playerData.lastCompletedLevel++;
            SingeltonBase<PlayerDataController>.Instance.playerData.tutorialState = TutorialController.instance.currentState.GetHashCode();
            // XP and rank are updated from this mission's hit accuracy and kill count, and only
            // then is the player data saved.
            SingeltonBase<PlayerRankController>.Instance.calculatePlayerExperiencePoints(accuracy, MissionManager.totalKills);
            SingeltonBase<PlayerRankController>.Instance.RankUpCheck();
            SingeltonBase<PlayerDataController>.Instance.Save();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionSuccess:Mission" + UserPrefs.currentMissionNo);
            GameManager.isGameOver = true;
        }
        else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.REVIVE)
        {
            deactiveAllScreens();
            ReviveMenu.SetActive(true);
            fire.SetActive(true);
        }

        // Cleared on every enable. Only WatchVideoToRevive and UseGoldToRevive set it again.
        isRevivePlayer = false;
        goldvalue.text = Constants.goldToRevive + " GOLD \n TO REVIVE";
        sendReferenceToMenuManager();
        SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
        // Each revive option shows at full alpha with its collider on only when it can be used:
        // the video when an ad is ready, and the gold option when the player has at least
        // goldToRevive. Otherwise the option is dimmed to 0.5 and cannot be clicked.
        if (UnityAdsHelper.IsReady("rewardedVideoZone"))
        {
            watchVideo.alpha = 1;
            if (watchVideo.gameObject.GetComponent<BoxCollider>())
                watchVideo.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            if (watchVideo.gameObject.GetComponent<BoxCollider>())
                watchVideo.gameObject.GetComponent<BoxCollider>().enabled = false;
            watchVideo.alpha = 0.5f;
        }
        if (SingeltonBase<PlayerDataController>.Instance.playerData.getPlayerGold() >= Constants.goldToRevive)
        {
            GoldSprite.alpha = 1;
            if (GoldSprite.gameObject.GetComponent<BoxCollider>())
                GoldSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            if (GoldSprite.gameObject.GetComponent<BoxCollider>())
                GoldSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
            GoldSprite.alpha = 0.5f;
        }
    }

    public void setFinalValues()
    {
        zombieKilled.GetComponent<UILabel>().text = string.Empty + MissionManager.totalKills;
    }

    public void setMissionCompleteRewards()
    {
        startLabelCounter(zombieKilled, MissionManager.totalKills);
        // For example, 12 kills and mission gold of 50 with double cash shows 12 + 50*2 = 112.
        // Only the mission gold is doubled, not the kills.
        startLabelCounter(totalGold, 
            (long)MissionManager.totalKills +
            ( MissionManager.mission[UserPrefs.currentMissionNo - 1].gold * doubleCash));
        // The bonus label shows the mission gold without the doubling.
        startLabelCounter(missionCompleteBonus, MissionManager.mission[UserPrefs.currentMissionNo - 1].gold);
        // The total shown is credited: the kills and the mission gold, doubled if the player has
        // double cash.
        SingeltonBase<PlayerDataController>.Instance.playerData.setPlayerGold
            ( MissionManager.totalKills + MissionManager.mission[UserPrefs.currentMissionNo - 1].gold *doubleCash);
        SingeltonBase<PlayerDataController>.Instance.Save();
    }

    public void setMissionFailRewards()
    {
        startLabelCounter(zombieKilled, MissionManager.totalKills);
        startLabelCounter(missionCompleteBonus, 0);
        // A failed mission shows its kills as gold and credits them.
        startLabelCounter(totalGold, ((long)MissionManager.totalKills)  * doubleCash);
        // For example, 12 kills with double cash credits 24 gold.
        SingeltonBase<PlayerDataController>.Instance.playerData.setPlayerGold(MissionManager.totalKills * doubleCash);
        SingeltonBase<PlayerDataController>.Instance.Save();

    }

    /// <summary>
    /// Waits one second of scaled time, so it only finishes while the time scale is above 0. It
    /// then shows the backdrop and the given panel.
    /// </summary>
    public IEnumerator setReviveActive(GameObject ob)
    {
        yield return new WaitForSeconds(1.0f);
        BG.SetActive(true);
        ob.SetActive(true);
    }

    private void saveTotalValues()
    {
        UserPrefs.totalCash += cash;
        UserPrefs.totalSkulls += Mathf.FloorToInt(MissionManager.headShots / 2);
        UserPrefs.Save();
    }

    void startLabelCounter(GameObject label, long target)
    {
        label.GetComponent<CounterAnimation>().StartCounter(target, 0);
    }

    private void sendReferenceToMenuManager()
    {
        // Registers under the MissionFailMenuManager key for both outcomes.
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionFailMenuManager, gameObject);
    }
    #endregion

    #region Methods

    public void playButtonSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    /// <summary>
    /// Shows the level-end ad and counts the visit. On every fourth count, if the player has not
    /// rated and the mission was completed, the first rate-us panel is shown instead of moving on.
    /// Otherwise the menu scene loads, with the time scale back at 1.
    /// </summary>
    public void Continue()
    {
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        SingeltonBase<GameManager>.Instance.RateUsCount++;
        if (SingeltonBase<GameManager>.Instance.RateUsCount % 4 == 0 && !UserPrefs.isRatesUS && isGameCompleted)
        {
            deactiveAllScreens();
            RateUsMenu_1.SetActive(true);
            // Cleared so that the next Continue goes straight to the menu.
            isGameCompleted = false;
        }
        else
        {
            SingeltonBase<MenuManager>.Instance.ShowLoading();
            Application.LoadLevelAsync("MenusScene");
            Time.timeScale = 1f;
        }
    }
    public void rateNo()
    {
        // Marking the game as rated stops all later prompts. The Continue that follows loads the
        // menu, because isGameCompleted is already false by now.
        UserPrefs.isRatesUS = true;
        UserPrefs.Save();
        Continue();
    }

    private void deactiveAllScreens()
    {
        BG.SetActive(false);
        fire.SetActive(false);
        MissionEnd.SetActive(false);
        ReviveMenu.SetActive(false);
        MissionFail.SetActive(false);
        RateUsMenu_1.SetActive(false);
        RateUsMenu_2.SetActive(false);
        bloodParticles.SetActive(false);
        MissionComplete.SetActive(false);
        MissionFailLoading.SetActive(false);
        MissionCompleteLoading.SetActive(false);
    }

    public void Enjoying()
    {

        // Replaces the first rate-us panel with the second.
        deactiveAllScreens();
        RateUsMenu_2.SetActive(true);
    }

    override public void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonName.NEXT:
                Continue();
                break;
        }

    }

    #region RevivePlayer Code

     /// <summary>
     /// Only starts the ad and hides the screens; the revive itself is not done here. If no ad is
     /// ready, the button is just dimmed.
     /// </summary>
     public void WatchVideoToRevive()
    {
        if (UnityAdsHelper.IsReady("rewardedVideoZone"))
        {
            UnityAdsHelper.ShowAd("rewardedVideoZone");
            isRevivePlayer = true;
            MissionManager.LastBullet = false;
            MissionEndScreen.SetActive(false);
            deactiveAllScreens();
        }
        else
        {
            watchVideo.alpha = 0.5f;
        }
    }


    void deactiveAfterVideoCalled()
    {
        MissionEndScreen.SetActive(false);
        deactiveAllScreens();
    }

    public void UseGoldToRevive()
    {
        if (SingeltonBase<PlayerDataController>.Instance.playerData.getPlayerGold() >= Constants.goldToRevive)
        {
            // The gold is deducted by passing the negative cost to setPlayerGold.
            SingeltonBase<PlayerDataController>.Instance.playerData.setPlayerGold(-Constants.goldToRevive);
            isRevivePlayer = true;
            // The time scale must be 1 before waitToHideSubScreen starts. Its WaitForSeconds
            // counts scaled time and would never finish at 0.
            Time.timeScale = 1.0f;
            MissionManager.LastBullet = false;
            GameManager.isGameOver = false;
            SingeltonBase<MenuManager>.Instance.Revive();
            StartCoroutine(waitToHideSubScreen());
        }
    }

    /// <summary>
    /// Declines the revive. It resumes time, shows the failure panel and its rewards, ends story
    /// mode and resets the tutorial the same way the LEVELFAIL path does.
    /// </summary>
    public void Die()
    {
        Time.timeScale = 1.0f;
        deactiveAllScreens();
        StartCoroutine(setFailActive(0.01f));
        GameManager.isGameOver = true;
        ModeController.isStoryModeActive = false;
        if (UserPrefs.currentMissionNo == 1 && TutorialController.instance.currentState != TutorialController.TutorialState.DONE)
        {
            TutorialController.instance.currentState = TutorialController.TutorialState.MAIN_MENU_PLAY;
            SingeltonBase<PlayerDataController>.Instance.playerData.tutorialState = TutorialController.instance.currentState.GetHashCode();
        }

        SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionFail:Mission" + UserPrefs.currentMissionNo);
        if (GameObject.FindGameObjectWithTag("DAN"))
            GameObject.FindGameObjectWithTag("DAN").SetActive(false);
    }

    private IEnumerator waitToHideSubScreen()
    {
        yield return new WaitForSeconds(0.2f);
        // After 0.2 s the game state goes back to the one before the end screen, and the HUD is
        // shown again.
        SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        SingeltonBase<MenuManager>.Instance.showHUDOnRevive();
    }

    public void RateUs()
    {

        // Opens the store page that matches the build type, then marks the game as rated.
        if (UserPrefs.isAmazonBuild)
            Application.OpenURL("amzn://apps/android?p=com.brilaro.shark.sniping");
        else
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.brilaro.shark.sniping");

        UserPrefs.isRatesUS = true;
        UserPrefs.Save();
        SingeltonBase<GameManager>.Instance.SubmitAchievement();
        // Unity's Destroy takes effect at the end of the frame, so the loading screen and scene
        // load below still run.
        Destroy(gameObject);
        SingeltonBase<MenuManager>.Instance.ShowLoading();
        Resources.UnloadUnusedAssets();
        Application.LoadLevelAsync("MenusScene");
    }

    private void sendRateUsCall()
    {

    }
    #endregion

    public void Retry()
    {
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        // During the first-mission tutorial, a retry sends the tutorial back to its look-around
        // gameplay step.
        if (UserPrefs.currentMissionNo == 1 && TutorialController.instance.currentState != TutorialController.TutorialState.DONE)
        {
            TutorialController.instance.currentState = TutorialController.TutorialState.GAME_PLAY_LOOK_AROUND;
            SingeltonBase<PlayerDataController>.Instance.playerData.tutorialState = TutorialController.instance.currentState.GetHashCode();
        }

        UserPrefs.slowMoUse = false;
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        // Clears slow-motion use for the new attempt, switches to LOADING and sets the time scale
        // back to 1.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        Time.timeScale = 1;
    }
    #endregion


    #region Co-Routines


    public IEnumerator setCompleteActive(float time)
    {
        // Waits on Time.realtimeSinceStartup rather than WaitForSeconds, so the delay ends even
        // while the time scale is 0.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
        Time.timeScale = 1f;
        // Marks the mission as completed, which lets Continue show the rate-us prompt.
        isGameCompleted = true;
        BG.SetActive(true);
        MissionCompleteLoading.SetActive(false);
        MissionComplete.SetActive(true);
        MissionEnd.SetActive(true);
        bloodParticles.SetActive(true);
        fire.SetActive(true);
        // Gold is credited as the panel appears, after the time scale is back at 1.
        setMissionCompleteRewards();
    }
    public IEnumerator setFailActive(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
        Time.timeScale = 1f;
        BG.SetActive(true);
        MissionFailLoading.SetActive(false);
        MissionFail.SetActive(true);
        MissionEnd.SetActive(true);
        bloodParticles.SetActive(true);
        fire.SetActive(true);
        // As with completion, failure gold is credited once the panel is shown.
        setMissionFailRewards();
    }
    #endregion
}
