/*
 * Declares four values, None through TwoSide, numbered 0 to 3 in declaration order.
 */
namespace Fight
{
	//投射物出发箭头
	public enum AttackDirection
	{
		None,
		Left,
		Right,
		TwoSide
	}
}
