/// <summary>
/// Pairs an event name with one untyped parameter, both set by the constructor.
/// </summary>
public class NotiData
{
    public string evName;
    public object evParam;

    public NotiData(string name, object param)
    {
        evName = name;
        evParam = param;
    }
}
