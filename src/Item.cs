/// <summary>
/// Something the store sells: a weapon, a health kit or a shield.
/// </summary>
public class Item
{
	public string Name;
	public int Price;

	public Item(string name, int price)
	{
		Name = name;
		Price = price;
	}
}
