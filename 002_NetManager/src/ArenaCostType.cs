/// <summary>
/// The arena's cost as the server numbers it (NetPVPPlayerData.cost); the client names none of its
/// values.
/// </summary>
public enum ArenaCostType
{
}
