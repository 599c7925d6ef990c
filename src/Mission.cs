/// <summary>
/// One mission of the table: its price in gold, the energy it takes, the cash it pays, and the
/// item recommended for it in each environment.
/// </summary>
public class Mission
{
	public int gold;
	public int energyToConsume;
	public int cashToEarn;
	/// <summary>
	/// One 1-based item number per environment.
	/// </summary>
	public int[] recommendedItems;

	public Mission(int gold, int energyToConsume, int cashToEarn, int[] recommendedItems)
	{
		this.gold = gold;
		this.energyToConsume = energyToConsume;
		this.cashToEarn = cashToEarn;
		this.recommendedItems = recommendedItems;
	}
}
