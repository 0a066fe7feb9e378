/// <summary>
/// Type of a player item from the server; a prop skill counts toward PlayerInfo.PropSk1 to PropSk4.
/// </summary>
public enum ItemType
{
    IT_Prop = 6,
}
