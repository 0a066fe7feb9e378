/// <summary>
/// One server reply or push as NetworkManager queues it: the route, the parsed reply (a JsonObject
/// that handlers read through NetCommonTools) and the reply's text, which goes on to Lua.
/// </summary>
public class NetEventBase
{
    public string eventName;
    public object eventValue;
    public string eventData;

    public NetEventBase(string eventName, object eventValue, string eventMsg)
    {
        this.eventName = eventName;
        this.eventValue = eventValue;
        this.eventData = eventMsg;
    }
}
