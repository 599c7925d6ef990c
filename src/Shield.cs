/// <summary>
/// A shield, with the damage it takes.
/// </summary>
public class Shield : Item
{
	public int Damage;

	public Shield(string name, int price, int damage) : base(name, price)
	{
		Damage = damage;
	}
}
