/// <summary>
/// Single-method contract that runs an action for a given IMessage.
/// </summary>
public interface ICommand
{
    void Execute(IMessage message);
}
