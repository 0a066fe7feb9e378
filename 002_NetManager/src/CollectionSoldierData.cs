/// <summary>
/// A soldier of the collection (图鉴) from the server; Reward is 2 once its max-level reward is
/// taken.
/// </summary>
public class CollectionSoldierData
{
    public int SId;
    public int Reward;
}
