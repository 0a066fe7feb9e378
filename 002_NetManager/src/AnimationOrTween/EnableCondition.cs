namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the script if the object it's on is currently disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so it is the value of an unset field.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
