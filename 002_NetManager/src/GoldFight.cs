/// <summary>A resource (gold) stage: a normal stage's entry and settlement, with the gold and diamonds won.</summary>
public class GoldFight : NormalFight
{
    public new const string Name = "GoldFight";

    public GoldFight()
    {
        InstanceName = Name;
    }
}
