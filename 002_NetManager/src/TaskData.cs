/// <summary>
/// A task the player holds, as the server and the saved data give it.
/// </summary>
public class TaskData
{
    public int id { get; set; }
    public int status { get; set; }
    public int progress { get; set; }
}
