using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the registered screens and shows the screen of each state. A major screen replaces every
/// other screen, the registered pop-ups too; any other screen opens over the one shown.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	/// <summary>
	/// One screen per GameState, in the enum's order; empty where a state has none of its own.
	/// </summary>
	public GameObject[] screens = new GameObject[System.Enum.GetValues(typeof(GameManager.GameState)).Length];
	public GameObject hud, loadingScreen, reviveScreen, leftScratch, rightScratch, headShot;
	/// <summary>
	/// The arguments the opener of a pop-up leaves for it.
	/// </summary>
	public List<object> ParameterValues;
	readonly Dictionary<MenuManagerEnums.MenuManager, GameObject> registered = new Dictionary<MenuManagerEnums.MenuManager, GameObject>();

	void Start()
	{
		// The menus open on the main menu.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.INIT)
		{
			SingeltonBase<GameManager>.Instance.SetCurrentGameState(GameManager.GameState.MAINMENU);
			showScreen(GameManager.GameState.MAINMENU);
		}
	}

	public void register(MenuManagerEnums.MenuManager id, GameObject screen)
	{
		registered[id] = screen;
	}

	public void onClick(MenuManagerEnums.MenuManager id, ButtonNames.ButtonName btnName, GameObject btn)
	{
		GameObject screen;
		if (registered.TryGetValue(id, out screen) && screen)
			screen.GetComponent<IMenuManager>().onClickFunction(btnName, btn);
	}

	public void showScreen(GameManager.GameState state)
	{
		GameObject screen = screens[(int)state];
		if (isMajorScreen(state))
			foreach (GameObject other in screens.Concat(registered.Values))
				if (other && other != screen)
					other.SetActive(false);
		if (screen)
			screen.SetActive(true);
	}

	public bool isMajorScreen(GameManager.GameState state)
	{
		return state == GameManager.GameState.MAINMENU || state == GameManager.GameState.ENVIRONEMNTS
			|| state == GameManager.GameState.MISSIONSSCREEN || state == GameManager.GameState.STORE;
	}

	public void destroyScreen(GameManager.GameState state)
	{
		if (screens[(int)state])
			Destroy(screens[(int)state]);
	}

	public List<object> getValues()
	{
		return ParameterValues;
	}

	public void ShowLoading()
	{
		if (loadingScreen)
			loadingScreen.SetActive(true);
	}

	/// <summary>
	/// Shows the player's HUD when true, hides it when false.
	/// </summary>
	public void DisablePlayerControls(bool isShown)
	{
		if (hud)
			hud.SetActive(isShown);
	}

	/// <summary>
	/// Back in the game after a revive: the HUD shows and the screen shown for REVIVE closes, so it
	/// opens afresh on the next state that shows it.
	/// </summary>
	public void showHUDOnRevive()
	{
		DisablePlayerControls(true);
		if (screens[(int)GameManager.GameState.REVIVE])
			screens[(int)GameManager.GameState.REVIVE].SetActive(false);
	}

	/// <summary>
	/// Gives the active player full health again and hides the revive screen.
	/// </summary>
	public void Revive()
	{
		ModeController modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		vp_DamageHandler player = modeController ? modeController.getDamageHandler() : null;
		if (player)
			player.health = player.maxHealth;
		if (reviveScreen)
			reviveScreen.SetActive(false);
	}

	/// <summary>
	/// Shows the scratch of that side, turned by the angle to the attacker.
	/// </summary>
	public void bloodIndication(EnemyEnums.HitIndicatorType type, float angle)
	{
		GameObject scratch = type == EnemyEnums.HitIndicatorType.LEFT_SCRATCH ? leftScratch : rightScratch;
		if (!scratch)
			return;
		scratch.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		showAfresh(scratch);
	}

	public void showHeadShot()
	{
		if (headShot)
			showAfresh(headShot);
	}

	/// <summary>
	/// Switches an indicator off and on, so its alert animation plays again from the start.
	/// </summary>
	static void showAfresh(GameObject indicator)
	{
		indicator.SetActive(false);
		indicator.SetActive(true);
	}
}
