namespace Fight
{
	public enum WeaponType
	{
		/// <summary>
		/// The values 0 to 2 are explicit, so moving members keeps each number stable.
		/// </summary>
		Melee = 0, //近战
		Ranged = 1,//远程
		Scope = 2,//范围
	}
}
