/// <summary>A fight against a friend met on a stage (its friend list): fought as a friend fight.</summary>
public class StageFight : FriendFight
{
    public new const string Name = "StageFight";

    public StageFight()
    {
        InstanceName = Name;
        LastScene = GameScene.Instance;
    }
}
