namespace Fight
{
	/// <summary>
	/// 城墙状态
	/// </summary>
	public enum CityState
	{
		/// <summary>
		/// Normal is 0, so an unset CityState reads as Normal.
		/// </summary>
		Normal,
		Hurt,
		Dead
	}
}
