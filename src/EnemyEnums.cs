/// <summary>
/// The kinds that describe an enemy.
/// </summary>
public class EnemyEnums
{
	public enum Name { SHARK, CROCODILE, WOLF }
	public enum Damage { LOW, MEDIUM, HIGH }
	public enum Health { LOW, MEDIUM, HIGH }
	public enum HitType { SINGLE, DOUBLE }
	public enum HitIndicatorType { LEFT_SCRATCH, RIGHT_SCRATCH }
}
