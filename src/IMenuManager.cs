using UnityEngine;

/// <summary>
/// A screen that takes the clicks of its buttons; MenuManager hands each click on.
/// </summary>
public abstract class IMenuManager : MonoBehaviour
{
	public abstract void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn);
}
