/*
 * Left, Right and Middle directions, numbered 0 to 2 by declaration order.
 */
namespace Fight
{
	public enum RoleDirection
	{
		Left,
		Right,
		Middle,
	}
}
