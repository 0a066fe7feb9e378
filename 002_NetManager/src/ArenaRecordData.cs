/// <summary>
/// An arena fight record; Id is what a revenge sends, Time orders the list.
/// </summary>
public class ArenaRecordData
{
    public int Id;
    public int Time;
}
