/// <summary>
/// A request waiting in SocketClient's queue: its route and its JSON text.
/// </summary>
public class RequestInfo
{
    public string Route;
    public string JsonData;

    public static RequestInfo Create(string route, string json)
    {
        RequestInfo info = new RequestInfo();
        info.Route = route;
        info.JsonData = json;
        return info;
    }
}
