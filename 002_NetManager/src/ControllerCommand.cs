/// <summary>
/// Base of the commands the facade runs for a message name; a new instance runs each message.
/// </summary>
public class ControllerCommand : ICommand
{
    public virtual void Execute(IMessage message)
    {
    }
}
