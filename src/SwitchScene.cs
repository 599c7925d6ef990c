/// <summary>
/// Set when the store should open next, for example when the player is short of cash.
/// </summary>
public static class SwitchScene
{
	public static bool loadStoreMenu;
}
