/// <summary>
/// A soldier's skill slot: the skill row, the star at which it opens (tarStar) and whether the
/// soldier's star has reached it.
/// </summary>
public class SkillData
{
    public SkillDB skillBase;
    public int tarStar;
    public bool isOpen;

    public SkillData(int skillId, int tarStar, int star)
    {
        this.skillBase = ManagerHelper.GetDBDataManager().GetSkillInfo(skillId);
        this.tarStar = tarStar;
        this.isOpen = star >= tarStar;
    }
}
