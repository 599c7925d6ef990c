/// <summary>
/// Fixed prices and rewards.
/// </summary>
public static class Constants
{
	public static int goldToRevive = 10;

	/// <summary>
	/// The welcome-back reward of each level, level 0 first.
	/// </summary>
	public static Reward[] welcomBackRewards = { new Reward(200, 5), new Reward(500, 10) };

	public class Reward
	{
		public int cashAmount;
		public int GoldAmount;

		public Reward(int cashAmount, int goldAmount)
		{
			this.cashAmount = cashAmount;
			GoldAmount = goldAmount;
		}
	}
}
