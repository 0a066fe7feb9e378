namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation will play in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse is -1 and Forward is +1, so negating the int flips direction; Toggle is 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
