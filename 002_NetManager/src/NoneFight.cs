/// <summary>No battle mode: set when a mode's screens are left.</summary>
public class NoneFight : Battle
{
    public const string Name = "NoneFight";

    public NoneFight()
    {
        InstanceName = Name;
    }
}
