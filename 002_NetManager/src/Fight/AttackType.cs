/*
 * Separates Melee from three Remote kinds, numbered 0 to 3 in declaration order.
 */
namespace Fight
{
	public enum AttackType
	{
		Melee,
		Remote,
		Remote_Fall,
		Remote_Fixed,
	}
}
