/*
 * Sound kinds for Attack, Hit and Dead, numbered 0 to 2 in order.
 */
namespace Fight
{
	public enum SoundType
	{
		Attack,
		Hit,
		Dead
	}
}
