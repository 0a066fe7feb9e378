namespace Fight
{
    /// <summary>
    /// The player's active tower skill: usable once, then cooling down until the cooldown is
    /// cleared. Each use counts towards FightData.SkillUseNum.
    /// </summary>
    public class TowerSkill
    {
        public bool CanUseSkill = true;

        public void UseSkill()
        {
            CanUseSkill = false;
            FightData.GetInstance().SkillUseNum++;
        }

        public void ClearCD()
        {
            CanUseSkill = true;
        }
    }
}
