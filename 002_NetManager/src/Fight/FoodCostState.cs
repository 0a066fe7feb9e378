namespace Fight
{
	/// <summary>
	/// 对效果的处理
	/// </summary>
	public enum FoodCostState
	{
		/// <summary>
		/// Normal is 0 and is the default value of a FoodCostState.
		/// </summary>
		Normal, //还有口粮，保持原状
		Down,   //口粮不足，降低效果
		Up		//口粮充足，提升效果
	}
}
