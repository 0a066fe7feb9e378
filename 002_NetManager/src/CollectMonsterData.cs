/// <summary>
/// A monster cell of the collection screen.
/// </summary>
public class CollectMonsterData
{
    public MonsterBase MonsterData;
}
