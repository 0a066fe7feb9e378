namespace Fight
{
	/// <summary>
	/// 对军队伤害类型
	/// </summary>
	public enum DamageType
	{
		Attack,				//普通单体攻击
		/// <summary>
		/// CritAttack and DodgeAttack take 1 and 2 from their position; Attack is the default.
		/// </summary>
		CritAttack,
		DodgeAttack,
		Skill,				//技能
		Buff				//添加Buff
	}
}
