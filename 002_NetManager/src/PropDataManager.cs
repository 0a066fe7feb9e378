/// <summary>
/// The battle items (prop skills) of the stage about to be fought: SetData keeps the stage, whose
/// copies id picks each item's level (DBDataManager.GetMaxLevelPropSkill).
/// </summary>
public class PropDataManager
{
    private static PropDataManager instance = null;

    public int CopiesId { get; private set; }

    public static PropDataManager Instance()
    {
        if (instance == null)
        {
            instance = new PropDataManager();
        }
        return instance;
    }

    public void SetData(int copiesId)
    {
        CopiesId = copiesId;
    }
}
