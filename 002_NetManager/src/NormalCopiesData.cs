/// <summary>
/// Best star count of a normal copy.
/// </summary>
public class NormalCopiesData
{
    public int copiesId;
    public int star;
}
