/*
 * Holds the game servers a client can choose from, each with an ID, name, address, port and state.
 * A lazily created singleton owns the list. Init clears and rebuilds the list, using three fixed
 * entries on mobile platforms and an INI file under the data folder on other platforms. Lookups by
 * ID search only the current list, so Init must run before them.
 */
using System.Collections.Generic;

public class ServerData
{
    public int ID { set; get; }
    public string Name { set; get; }
    public string IP { set; get; }
    public int Port { set; get; }
    public ServerState State { set; get; }
}

public class ServerDataManager
{
    /// <summary>
    /// ServerDataList returns this same list object, so a caller's changes alter the manager's list
    /// directly.
    /// </summary>
    List<ServerData> m_ServerList = new List<ServerData>();
    public List<ServerData> ServerDataList { get { return m_ServerList; } }
    
    private static ServerDataManager m_Instance = null;
    /// <summary>
    /// The first call creates the manager with an empty list; it does not run Init.
    /// </summary>
    public static ServerDataManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new ServerDataManager();
        }
        return m_Instance;
    }

    /// <summary>
    /// Mobile builds get the three preset servers; other platforms read Config/ServerList.ini.
    /// </summary>
    public void Init()
    {
        m_ServerList.Clear();
        // Mobile Acount
        if (UnityEngine.Application.isMobilePlatform)
        {
            ServerData rServerInfo = new ServerData();
            rServerInfo.ID = 1;
            rServerInfo.Name = "网络版外网";
            rServerInfo.IP = "203.0.113.10";
            rServerInfo.Port = 6000;
            rServerInfo.State = ServerState.Smooth;
            m_ServerList.Add(rServerInfo);

            rServerInfo = new ServerData();
            rServerInfo.ID = 2;
            rServerInfo.Name = "网络版内网";
            rServerInfo.IP = "192.168.1.251";
            rServerInfo.Port = 6000;
            rServerInfo.State = ServerState.Smooth;
            m_ServerList.Add(rServerInfo);

            rServerInfo = new ServerData();
            rServerInfo.ID = 999;
            rServerInfo.Name = "网络版-devpc";
            rServerInfo.IP = "192.168.1.243";
            rServerInfo.Port = 6000;
            rServerInfo.State = ServerState.Smooth;
            m_ServerList.Add(rServerInfo);
        }
        else
        {
            LoadServerConfig();
        }
    }

    public void LoadServerConfig()
    {
        IniParser iniParser = new IniParser(UnityEngine.Application.dataPath + "/Config/" + GameConfig.ServerListConfig);


        // Num in section Server gives the count N, and sections Server1 through ServerN are read;
        // for example, Num=2 reads Server1 and Server2.
        int rServerCount = iniParser.GetSettingToInt32("Server", "Num");

        // Appends to the existing list; Init empties it first.
        for (int i = 1; i <= rServerCount; i++)
        {
            ServerData rData = GetServerData(iniParser, "Server" + System.Convert.ToString(i));
            // A numbered section missing from the file yields null and is skipped, so the list can
            // end up with fewer than Num entries.
            if (rData != null)
            {
                m_ServerList.Add(rData);
            }
        }
    }

    /// <summary>
    /// Returns the first server whose ID matches, or null when none matches; with duplicate IDs,
    /// the entry earliest in the list wins.
    /// </summary>
    public ServerData GetServerDataByID(int id)
    {
        return m_ServerList.Find((obj) =>
        {
            return obj.ID == id;
        });
    }

    private ServerData GetServerData(IniParser parser, string sectionName)
    {
        if (parser.IsExistSection(sectionName))
        {
            // Keys are read by their upper-case names ID, NAME, IP, PORT and STATE, and STATE is
            // read as an integer and cast to ServerState.
            return new ServerData()
                               {
                                   ID = parser.GetSettingToInt32(sectionName, "ID"),
                                   Name = parser.GetSettingToString(sectionName, "NAME"),
                                   IP = parser.GetSettingToString(sectionName, "IP"),
                                   Port = parser.GetSettingToInt32(sectionName, "PORT"),
                                   State = (ServerState)parser.GetSettingToInt32(sectionName, "STATE")
                               };
        }
        return null;
    }
}
