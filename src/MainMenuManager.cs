using UnityEngine;
using MenuManagerEnums;
using ButtonNames;


/// <summary>
/// Main menu: social links, store, settings, leaderboards and achievements, plus the pulsing
/// background effect.
/// </summary>
public class MainMenuManager : IMenuManager
{
    #region Variables

    private float time;
    private float mainTimer;
    private bool animated;

    private float speed;
    private float rotationFactor;
    private int count;

    public UISprite background;
    public UILabel cashLabel, goldLabel;
    private float time_ = 0f; // local time reference

    private bool isGlowing = false; // don't touch
    private float glowTime = 1.5f; // set to total build up glow time
    private float glowDuration = -1f; // set to countdown duration after glow

    #endregion

    #region Unity-Builtin Methods

    // Use this for initialization
    private void Start()
    {

        // Delays the first glow pulse; the first pulse runs at about Start + 1.0 + glowTime, which
        // is 2.5 s.
        time_ = Time.time + 1.0f; // anything above 0.1 will delay the glow effect

        if (gameObject.tag == "MainMenu")
        {
            // The android panel is a child of the main menu; Transform.Find reaches it while it is
            // inactive, where GameObject.Find would not.
            GameObject go = transform.Find("androidPanel").gameObject;
            go.SetActive(true);
        }

        sendReferenceToMenuManager();
        RefreshPlayerData();


    }

    // Update is called once per frame
    private void Update()
    {
        // if local time is after (delayTime + glowTime) and is not glowing currently; so this will run after first load only
        if (Time.time >= (time_ + glowTime) && !isGlowing)
        {
            background.MakePixelPerfect();
            isGlowing = true;
            time_ = Time.time + 2.0f; // delay after each 'build-up glow' effect
        }

        // if local time is after (delayTime + glowDuration) and is already glowing; so this will run only after first build-up glow effect and within
        else if (Time.time >= (time_ + glowDuration) && isGlowing)
        {
            background.MakePixelPerfect();
            isGlowing = false;
            time_ = Time.time + 0.05f;
        }
    }

    #endregion

    #region Methods

    private void sendReferenceToMenuManager()
    {
        SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MainMenuManager, gameObject);
    }


    #region Derived-Methods

    public void ShowFacebook()
    {
        // The flag is set before submitting achievements so the submission can include it.
        UserPrefs.isFbFan = true;
        SingeltonBase<GameManager>.Instance.SubmitAchievement();
        Application.OpenURL("http://www.facebook.com/000000000000000");
    }
    public void ShowTwitter()
    {
        UserPrefs.isTwitterAnnouncer = true;
        SingeltonBase<GameManager>.Instance.SubmitAchievement();
        Application.OpenURL("http://www.twitter.com/Brilaro");

    }
    public void MoreGames()
    {
        if (UserPrefs.isAmazonBuild)
            Application.OpenURL("amzn://apps/android?s=com.brilaro");
        else
            Application.OpenURL("market://search?q=brilaro");
    }

    override public void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        if ((SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU))
        {
            switch (btnName)
            {
                case ButtonName.ACHIEVEMENT:
                    // On Google builds the user is signed in before the achievements view is
                    // shown; Amazon builds skip sign-in.
                    if (!UserPrefs.isAmazonBuild)
                    {
                        SingeltonBase<GameManager>.Instance.GoogleSignIn();
                    }
                    SingeltonBase<GameManager>.Instance.ShowAchievements();
                    break;

                case ButtonName.FACEBOOK:
                    ShowFacebook();
                    break;

                case ButtonName.LEADERBOARD:
                    // Same sign-in step as achievements: only non-Amazon builds sign in before the
                    // leaderboard opens.
                    if (!UserPrefs.isAmazonBuild)
                    {
                        SingeltonBase<GameManager>.Instance.GoogleSignIn();
                    }
                    SingeltonBase<GameManager>.Instance.ShowLeaderBoard();
                    break;

                case ButtonName.MOREGAMES:
                    MoreGames();
                    break;

                case ButtonName.TWITTER:
                    ShowTwitter();
                    break;

                case ButtonName.SETTINGS:
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.SETTINGS);
                    break;

                case ButtonName.ADDCASH:
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
                    break;

                case ButtonName.MISSIONS:
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
                    break;

                case ButtonName.STORE:
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
                    break;

                case ButtonName.FREECASH:
                    UnityAdsHelper.isRewardedAd = true;
                    UnityAdsHelper.ShowAd("rewardedVideoZone");
                    break;
            }
        }
    }

    /// <summary>
    /// Skips level select and loads mission 3 with the saved weapon, using the same weapon
    /// activation as the levels screen.
    /// </summary>
    public void playMissionDirectly()
    {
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

        UserPrefs.currentMissionNo = 3;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
    }

    /// <summary>
    /// Shows the player's cash and gold.
    /// </summary>
    public void RefreshPlayerData()
    {
        cashLabel.text = UserPrefs.totalCash + string.Empty;
        goldLabel.text = SingeltonBase<PlayerDataController>.Instance.playerData.getPlayerGold() + string.Empty;
    }

    #endregion

    #endregion
}
