/// <summary>
/// How often copy copiesId was cleared.
/// </summary>
public class stageData
{
    public int copiesId;
    public int clearC;
}
