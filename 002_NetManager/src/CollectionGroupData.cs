/// <summary>
/// A soldier group whose collection reward was taken.
/// </summary>
public class CollectionGroupData
{
    public int GroupId;
}
