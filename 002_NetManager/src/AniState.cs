/// <summary>
/// Animation state of the lobby.
/// </summary>
public enum AniState
{
    Change,
}
