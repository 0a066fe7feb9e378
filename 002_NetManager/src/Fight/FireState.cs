/*
 * Three firing phases, Start, Fire and End, valued 0 to 2 in order.
 */
namespace Fight
{
	public enum FireState
	{
		Start,
		Fire,
		End,
	}
}
