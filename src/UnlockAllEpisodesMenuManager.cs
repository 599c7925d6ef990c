using UnityEngine;
using System.Collections.Generic;

public class UnlockAllEpisodesMenuManager : IMenuManager
{
    private GameObject unlockAllBtn;
    private GameObject[] environments;

    List<System.Object> ParameterValues;
	/// <summary>
	/// Start this instance.
	/// </summary>
	// Use this for initialization
	void Start () 
    {
        // setValues must run first because it takes the arguments MenuManager holds for this
        // screen: index 0 is the environments array and index 1 is the unlock-all button. Fewer
        // than two entries throws.
        setValues();
        sendReferenceToMenuManager();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	// Update is called once per frame
    void Update()
    {
       
	}
	
	/// <summary>
	/// Sends the reference to menu manager.
	/// </summary>
	void sendReferenceToMenuManager()
    {
        MenuManager.Instance.register(MenuManagerEnums.MenuManager.UnlockAllEpisodesMenuManager, this.gameObject);
	}
	
	/// <summary>
	/// Ons the click function. Switch between game states
	/// </summary>
	/// <param name="btnName">Name of the button.</param>
	/// <param name="btn">Button Type GameObject.</param>
    public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn)
    {
        switch (btnName)
        {
            case ButtonNames.ButtonName.CANCEL:
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
                break;
            case ButtonNames.ButtonName.BUY_ALL_EPISODES:
                if (InAppBilling.Purchase("unlock_all_episodes"))
                    MissionScreenStatus.unlockAll();
                break;
        }
    }
    public void setValues()
    {
        // This local variable hides the ParameterValues field, so the field is never filled.
        List<System.Object> ParameterValues= MenuManager.Instance.getValues();
        environments = ParameterValues[0] as GameObject[];
        unlockAllBtn = ParameterValues[1] as GameObject;
    }
}
