/// <summary>
/// One of the player's soldiers from the server. KeyId is the soldier row, Id the instance;
/// IsTeam packs team and slot (23: team 2, slot 3; 0 not in a team); the equipment ids are -1 for
/// an empty slot.
/// </summary>
public class NetPlayerSoldier
{
    public int KeyId;
    public int Id;
    public int MaxLv;
    public int Level;
    public int Star;
    public int Exp;
    public int Evolve;
    public float Food;
    public int IsTeam;
    public int Locked;
    public int WeaponId;
    public int ArmorId;
    public int OrnamentId;
    public int ShoesId;
}
