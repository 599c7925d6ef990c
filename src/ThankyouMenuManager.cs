using UnityEngine;

public class ThankyouMenuManager : IMenuManager {

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		sendReferenceToMenuManager ();
	}
	
	/// <summary>
	/// Update every frame.
	/// </summary>
	void Update () {
		
	}
	
	/// <summary>
	/// Sends the reference to menu manager.
	/// </summary>
	void sendReferenceToMenuManager()
    {
        MenuManager.Instance.register(MenuManagerEnums.MenuManager.ThankyouMenuManager, this.gameObject);
	}
	
	/// <summary>
	/// Ons the click function. Responsible for all menu button click action
	/// </summary>
	/// <param name="btnName">Name of the button.</param>
	/// <param name="btn">Reference of button Game.</param>
    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.OK:
                // When the purchase came from gameplay, OK goes to the package screen. When it
                // came from a major menu screen, OK returns there. Otherwise OK falls back to the
                // environments screen.
                if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.GAMEPLAY)
                {
                    GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.BUYPACKAGE);
                }
                else if(MenuManager.Instance.isMajorScreen(GameManager.Instance.GetPreviousGameState()))
                {
                    GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
                }
                else
                {
                    GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.ENVIRONEMNTS);
                }
                break;
        }
    }
}
