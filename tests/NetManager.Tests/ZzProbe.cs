// temporary probe
public abstract class ProbeTest : GameTest, System.IDisposable
{
    protected ProbeTest()
    {
        UnityEngine.Application.logMessageReceived += (c, st, t) => { if (t == UnityEngine.LogType.Exception) Logged.Add(st); };
    }
    public void Dispose()
    {
        System.IO.File.AppendAllText("/tmp/j2/errors.txt", GetType().Name + ":\n" + string.Join("\n", Logged.FindAll(l => l.StartsWith("Exception") || l.StartsWith("Error") || l.StartsWith("Warning") || l.StartsWith("   at"))) + "\n");
    }
}
