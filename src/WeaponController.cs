/// <summary>
/// The items of the store: weapons first, then health kits, then shields, numbered from 1 in that
/// order, with a sprite each.
/// </summary>
public static class WeaponController
{
	public static int weaponsCount = 6;
	public static int healthKitCount = 3;
	public static int shieldsCount = 3;
	public static int currentWeaponId;

	public static Weapon[] weaponsList = {
		new Weapon("Hunter", 0), new Weapon("Ranger", 500), new Weapon("Marksman", 1000),
		new Weapon("Tracker", 1500), new Weapon("Predator", 2500), new Weapon("Titan", 4000)
	};

	public static Item[] itemsList = {
		weaponsList[0], weaponsList[1], weaponsList[2], weaponsList[3], weaponsList[4], weaponsList[5],
		new Item("Small Health Kit", 100), new Item("Health Kit", 200), new Item("Large Health Kit", 300),
		new Shield("Light Shield", 300, 20), new Shield("Shield", 600, 40), new Shield("Heavy Shield", 900, 60)
	};

	public static string[] itemsSprites = {
		"gun1", "gun2", "gun3", "gun4", "gun5", "gun6",
		"healthkit1", "healthkit2", "healthkit3", "shield1", "shield2", "shield3"
	};
}
