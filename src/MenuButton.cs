using UnityEngine;

/// <summary>
/// A menu button: the UI kit's OnClick hands its name and object to the registered screen it
/// belongs to, through MenuManager.
/// </summary>
public class MenuButton : MonoBehaviour
{
	public ButtonNames.ButtonName buttonName;
	public MenuManagerEnums.MenuManager screen;

	void OnClick()
	{
		SingeltonBase<MenuManager>.Instance.onClick(screen, buttonName, gameObject);
	}
}
