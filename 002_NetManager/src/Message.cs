/// <summary>
/// The IMessage the facade hands to commands and views.
/// </summary>
public class Message : IMessage
{
    private string m_Name;

    public Message(string name, object body)
    {
        m_Name = name;
        Body = body;
    }

    public string Name
    {
        get { return m_Name; }
    }

    public object Body { get; set; }
}
