using UnityEngine;

using System.Collections;

public class LoadingLevelScript : MonoBehaviour {

    public bool isMainLoading;                                          // Check whether is it main loading.
    private AsyncOperation async;

    public UISlider loadingBar;
    public GameObject removeAdsLabel;

    public enum LEVEL_ENVIORNMENT_ID {
        CORRIDOR,
        SUBWAY,
        OPEN_WORLD
    }

    public LEVEL_ENVIORNMENT_ID[] LevelEnviornmentID;

    void Start() {
        
        // deactivate remove ads in loading screen.
        if (removeAdsLabel && UserPrefs.isIgnoreAds) {
            removeAdsLabel.SetActive(false);
        }

        // Only when the loading bar is turn on.
        if (isMainLoading) {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.GAMEPLAYSOUND, GameManager.GameState.GAMEPLAY);
            StartCoroutine(StartSceneLoad());                           // Start Loading
        }
        //If after loading map comes back from injured scene then delete the capacity object
        if(PlayerCapacityController.CapacityList != null)
        {
            PlayerCapacityController.CapacityList.Clear();
        }

        SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionStart:Mission" + UserPrefs.currentMissionNo);
    }

    void OnDisable() {
        SingeltonBase<SoundManager>.Instance.SetGamePlaySound();    // set sound to gameplay when the panel is unactivated
    }

    void Update() {
        if (async == null)
             return;

        loadingBar.value = async.progress;                          // Set the value of loading bar

        // Unity reports progress no higher than 0.9 while activation is held, so this threshold is
        // the only point where the scene can be released; without it the load never finishes.
        if (async.progress >= 0.9f) {                               // if it reaches 90%
            async.allowSceneActivation = true;
        }
    }

    /// <summary>
    /// Start Scene Loading asynchronously
    /// </summary>
    /// <returns></returns>
    IEnumerator StartSceneLoad() {

        // Mission numbers start at 1, so the array needs an entry for every mission; mission 0 or
        // one past its length throws.
        if (LevelEnviornmentID[ UserPrefs.currentMissionNo - 1] == LEVEL_ENVIORNMENT_ID.CORRIDOR) {
            SingeltonBase<SoundManager>.Instance.isOutDoor = false;
            async = Application.LoadLevelAsync("Shark_Simulator_Day");
        } else if (LevelEnviornmentID[ UserPrefs.currentMissionNo - 1] == LEVEL_ENVIORNMENT_ID.SUBWAY) {
            SingeltonBase<SoundManager>.Instance.isOutDoor = false;
            async = Application.LoadLevelAsync("Subway_env");
        } else if (LevelEnviornmentID[ UserPrefs.currentMissionNo - 1] == LEVEL_ENVIORNMENT_ID.OPEN_WORLD) {
            async = Application.LoadLevelAsync("Zombie Outdoor");
            SingeltonBase<SoundManager>.Instance.isOutDoor = true;
            // Only open-world missions override the gameplay sound state set in Start.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        }
        
        // Hold it at 90%
        if (async != null)
             async.allowSceneActivation = false;

        // Resumes only after Update allows activation and the scene finishes loading.
        yield return async;
    }
}
