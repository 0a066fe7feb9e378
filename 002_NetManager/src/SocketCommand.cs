/// <summary>
/// Registered for "NetDispatchMessage": hands each network event on to the views registered for
/// that message (the Lua panels' socket handlers in LuaBehaviour).
/// </summary>
public class SocketCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        AppFacade.Instance.NotifyViews(message);
    }
}
