/// <summary>
/// A notification: its name and one payload object (a NetEventBase, an EventCustom or null).
/// </summary>
public interface IMessage
{
    string Name { get; }
    object Body { get; set; }
}
