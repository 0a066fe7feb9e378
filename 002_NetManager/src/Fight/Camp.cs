/*
 * Sides a unit can belong to: Friend (0), Enemy (1) or Neutral (2).
 */
namespace Fight
{
	public enum Camp
	{
		Friend,
		Enemy,
		Neutral
	}
}
