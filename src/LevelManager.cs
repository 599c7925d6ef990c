/*
 * Maps the player's total XP to one of ten ranked titles and grants cash and skull rewards when
 * the rank changes. Start fills the level table and then does one of two things. On the level-up
 * screen it fills the labels from the stored level; on the object named LevelManager it keeps the
 * object across scene loads. IsLevelUp compares the XP band with the level number stored in
 * UserPrefs and saves the new rank and rewards. OnClick closes the level-up screen and returns to
 * the previous game state.
 */
using UnityEngine;

class Level{

    public string title;
    public int xp;
    public int skulls;
    public int cash;

    /// <summary>
    /// The parameters come in the order title, xp, cash, skulls, which is not the order the fields
    /// are declared in.
    /// </summary>
    public Level(string title, int xp, int cash, int skulls) {
        this.title = title;
        this.xp = xp;
        this.cash = cash;
        this.skulls = skulls;
    }
}

public class LevelManager : MonoBehaviour {

    /// <summary>
    /// Index i holds level number i+1. The last entry's xp is used only as the upper bound of the
    /// band for index 9, because IsLevelUp never selects index 10.
    /// </summary>
    private Level[] levels = new Level[11];

    void Start() {

        // Runs first because the level-up labels below read levels[levelNo - 1], which is 1-based.
        InitializeLevels();

        if (this.gameObject.CompareTag("LevelUpScreen")) {
            GameObject.Find("titleLabel").GetComponent<UILabel>().text = UserPrefs.levelTitle.ToUpper();
            GameObject.Find("lcashLabel").GetComponent<CounterAnimation>().StartCounter_1(levels[UserPrefs.levelNo - 1].cash);
            GameObject.Find("lcoinLabel").GetComponent<CounterAnimation>().StartCounter_1(levels[UserPrefs.levelNo - 1].skulls);

        } else if (gameObject.name == "LevelManager") {
            DontDestroyOnLoad(this);
        }
    }

    void Update() {

    }


    void InitializeLevels() {

        levels[0] = new Level("Novice", 0, 0, 0);
        levels[1] = new Level("Apprentice", 150, 250, 2);
        levels[2] = new Level("Shooter", 450, 250, 2);
        levels[3] = new Level("Killer", 750, 250, 2);
        levels[4] = new Level("Hunter", 1100, 250, 3);
        levels[5] = new Level("Sweeper", 1500, 250, 3);
        levels[6] = new Level("Mechanic", 2000, 250, 3);
        levels[7] = new Level("Sniper", 2500, 250, 5);
        levels[8] = new Level("Specialist", 3200, 250, 5);
        levels[9] = new Level("Guardian", 4000, 250, 5);
        levels[10] = new Level("Dumy", 65000, 250, 3);

    }

    public bool IsLevelUp() {

        string title = UserPrefs.levelTitle;
        int currLevelNo = UserPrefs.levelNo;

        // For totalXp = 500, band i = 2 matches (450 <= 500 < 750), which gives level 3,
        // "Shooter". If totalXp is 4000 or more, or negative, no band matches and the stored level
        // is kept.
        for (int i = 0; i < (levels.Length - 1); i++) {
            if (UserPrefs.totalXp >= levels[i].xp && UserPrefs.totalXp < levels[i + 1].xp) {
                title = levels[i].title;
                currLevelNo = i+1;
                break;
            }
        }

        if (UserPrefs.levelNo != currLevelNo) {
            UserPrefs.levelNo = currLevelNo;
            UserPrefs.levelTitle = title;
            // Only the new level's reward is added, even if several levels were skipped. For level
            // 3 that is 250 cash and 2 skulls.
            UserPrefs.totalCash += levels[currLevelNo-1].cash;
            UserPrefs.totalSkulls += levels[currLevelNo - 1].skulls;
            UserPrefs.Save();
            return true;
        }

        return false;
            
    }

    void OnClick() {

        // Acts only for the object named cancelBtn, and only while the game is in the LEVELUP
        // state.
        if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.LEVELUP && gameObject.name == "cancelBtn") {
            Destroy(GameObject.FindGameObjectWithTag("LevelUpScreen"));
            Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            GameManager.Instance.SetCurrentGameState(GameManager.Instance.GetPreviousGameState());
        }
    }
}
