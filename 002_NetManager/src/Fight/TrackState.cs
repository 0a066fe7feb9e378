/*
 * Two track states, where Normal is the zero default and Move is 1.
 */
namespace Fight
{
	public enum TrackState
	{
		Normal,
		Move
	}
}
