/// <summary>
/// Receiver contract in which a view handles an IMessage passed to OnMessage.
/// </summary>
public interface IView
{
    void OnMessage(IMessage message);
}
