/*
 * Three numbered boss attacks and Boos_Skill, valued 0 to 3 in order.
 */
namespace Fight
{
	public enum BossAtkState
	{
		Boss_Attack1,
		Boss_Attack2,
		Boss_Attack3,
		Boos_Skill
	}
}
