using UnityEngine;

/// <summary>
/// The tutorial's step, starting from the one saved in the player's data.
/// </summary>
public class TutorialController : MonoBehaviour
{
	public enum TutorialState { MAIN_MENU_PLAY, GAME_PLAY_LOOK_AROUND, DONE }

	public static TutorialController instance;
	public TutorialState currentState;

	void Awake()
	{
		instance = this;
		currentState = (TutorialState)SingeltonBase<PlayerDataController>.Instance.playerData.tutorialState;
	}
}
