/*
 * Five role kinds, from Role (0) through CityWall, Tower and Item to Gold (4).
 */
namespace Fight
{
	public enum RoleType
	{
		Role,
		CityWall,
		Tower,
		Item,
		Gold
	}
}
