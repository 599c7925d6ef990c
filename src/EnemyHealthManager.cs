/// <summary>
/// An enemy's health, lowered by the damage of the latest hit.
/// </summary>
public class EnemyHealthManager
{
	public float health;

	/// <summary>
	/// LOW starts at 50, MEDIUM at 100, HIGH at 200.
	/// </summary>
	public void setHealth(EnemyEnums.Health type)
	{
		switch (type)
		{
			case EnemyEnums.Health.LOW:
				health = 50f;
				break;
			case EnemyEnums.Health.MEDIUM:
				health = 100f;
				break;
			case EnemyEnums.Health.HIGH:
				health = 200f;
				break;
		}
	}

	public float getCurrentHealth()
	{
		return health;
	}

	public void subtractHealth()
	{
		health -= AnimalController.DISTANCE_BASE_GUN_DAMAGE;
	}
}
