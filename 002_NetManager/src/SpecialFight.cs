/// <summary>A special (material) stage: a normal stage's entry and settlement, back to the special levels.</summary>
public class SpecialFight : NormalFight
{
    public new const string Name = "SpecialFight";

    public SpecialFight()
    {
        InstanceName = Name;
        LastScene = GameScene.SpecialLevel;
    }
}
