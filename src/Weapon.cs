/// <summary>
/// A weapon; the active one is the one carried into a mission.
/// </summary>
public class Weapon : Item
{
	public bool Active;

	public Weapon(string name, int price) : base(name, price)
	{
	}
}
