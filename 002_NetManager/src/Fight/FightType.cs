namespace Fight
{
	/// <summary>
	/// 战斗类型
	/// </summary>
	public enum FightType
	{
		/// <summary>
		/// Instance is 0 and is the default; the values 0 to 4 follow declaration order.
		/// </summary>
		Instance,	//副本
		Arena,		//竞技场（PVP）
		Tower,		//爬塔
		Guide,		//新手教学
		Trial,		//试炼
	}
}
