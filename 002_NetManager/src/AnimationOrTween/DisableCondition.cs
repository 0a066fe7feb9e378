namespace AnimationOrTween
{
	/// <summary>
	/// Condition to be met after the tween has finished playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The values line up with Direction: -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		// Do not disable after tweening is finished
		DoNotDisable = 0,
		// Normally you'd want to disable the object after it tweens out
		DisableAfterForward = 1,
	}
}
