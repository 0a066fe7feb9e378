/// <summary>
/// A current task of the server: task id, status and progress.
/// </summary>
public class TaskData
{
    public int id;
    public int status;
    public int progress;
}
