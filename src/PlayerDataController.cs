/// <summary>
/// Holds the player's data for every screen.
/// </summary>
public class PlayerDataController : SingeltonBase<PlayerDataController>
{
	public PlayerData playerData = new PlayerData();

	public void Save()
	{
		playerData.Save();
	}
}
