/// <summary>
/// A group head of the collection screen; its soldiers are cells StartIndex to EndIndex of the
/// soldier list.
/// </summary>
public class CollectGroupData
{
    public int GroupId;
    public int StartIndex;
    public int EndIndex;
    public bool IsSelected;
}
