/// <summary>
/// Names nine entry kinds, with explicit values from None (0) to Boss (8).
/// </summary>
public enum ENTRY
{
    None = 0,
    Duplication = 1,
    Friend = 2,
    StageFriend = 3,
    PVP = 4,
    PVPNoFriend = 5,
    EndLess = 6,
    Special = 7,
    Boss = 8,
}
