/*
 * Keeps one shared set of client settings: the local version, the account name and the last two
 * server IDs used. LoadConfig reads them from key storage through LuaFramework.Util and must run
 * before the properties return stored values. Until then the fields hold their defaults: server
 * IDs 1 and -1, an empty name and a null version. SetLocalVersion and SaveConfig write back to the
 * same keys. SaveConfig also shifts the in-memory server history so ID1 is the latest server and
 * ID2 the one before it.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;
using LuaFramework;

/// <summary>
/// 游戏配置
/// </summary>
public class GameConfig
{
    /// <summary>
    /// 运营商
    /// </summary>
    public enum Operators
    {
        /// <summary>
        /// 中国
        /// </summary>
        China = 0,
        /// <summary>
        /// 东南亚
        /// </summary>
        SoutheastAsia,
    }
    /// <summary>
    /// 当前运营商
    /// </summary>
    public const Operators GameOperators = Operators.China;
    /// <summary>
    /// 服务器列表的协议
    /// </summary>
    public static readonly string ServerListConfig = "ServerList.ini";
    /// <summary>
    /// 本地版本信息
    /// </summary>
    public VersionData m_LocalVersion = null;
    /// <summary>
    /// 本地版本信息
    /// </summary>
    public VersionData LocalVersion
    {
        get { return m_LocalVersion; }
    }
    /// <summary>
    /// 全局唯一
    /// </summary>
    private static GameConfig m_Instance = null;
    /// <summary>
    /// 账户名
    /// </summary>
    private string m_AccountName = string.Empty;
    /// <summary>
    /// 账户名
    /// </summary>
    public string AccountName
    {
        get { return m_AccountName; }
    }
    /// <summary>
    /// 上次登录的ID
    /// </summary>
    private int m_LastServerID1 = 1;
    /// <summary>
    /// 上次登录的ID
    /// </summary>
    public int LastServerID1
    {
        get { return m_LastServerID1; }
        set { m_LastServerID1 = value; }
    }
    /// <summary>
    /// 上次登录的ID
    /// </summary>
    private int m_LastServerID2 = -1;
    /// <summary>
    /// 上次登录的ID
    /// </summary>
    public int LastServerID2
    {
        get { return m_LastServerID2; }
    }
    /// <summary>
    /// 获取实例，就是得到全局唯一的
    /// </summary>
    /// <returns>实例</returns>
    public static GameConfig GetInstance()
    {
        // The object is created on the first call, and every later call returns that same object.
        if (m_Instance == null)
        {
            m_Instance = new GameConfig();
        }
        return m_Instance;
    }
    /// <summary>
    /// 读取配置文件
    /// </summary>
    public void LoadConfig()
    {
        // 读取本地版本信息
        string version = LuaFramework.Util.GetString("Version");
        // An empty stored value falls back to a fixed default, so VersionData.Create always
        // receives a version string.
        if (version == string.Empty)
        {
            version = "0.0.0.1.1";
        }
        m_LocalVersion = VersionData.Create(version);

        // 读取上次登录的ID
        int lastID1 = LuaFramework.Util.GetInt("LastServerID1");
        // A stored 0 counts as absent and keeps the field default: 1 here, and -1 for ID2 below.
        if (lastID1 != 0)
        {
            m_LastServerID1 = lastID1;
        }
        int lastID2 = LuaFramework.Util.GetInt("LastServerID2");
        if (lastID2 != 0)
        {
            m_LastServerID2 = lastID2;
        }
        // 读取账户名        
        m_AccountName = LuaFramework.Util.GetString("AccountName");
        // With no saved name, one is built from "test" plus the first six characters of the
        // device's unique identifier. This generated name is not written to storage here; only
        // SaveConfig stores a name.
        if (m_AccountName == string.Empty)
        {
            m_AccountName = SystemInfo.deviceUniqueIdentifier;
            m_AccountName = m_AccountName.Substring(0, 6);
            m_AccountName = "test" + m_AccountName;
        }
    }
    /// <summary>
    /// 设置本地版本信息
    /// </summary>
    /// <param name="version">版本</param>
    public void SetLocalVersion(string version)
    {
        // The string is stored first, and then the cached VersionData is rebuilt so LocalVersion
        // matches it at once.
        LuaFramework.Util.SetString("Version", version);
        m_LocalVersion = VersionData.Create(version);
    }
    /// <summary>
    /// 保存配置
    /// </summary>
    /// <param name="accountName">账户名</param>
    /// <param name="serverData">服务器数据</param>
    public void SaveConfig(string accountName, ServerData serverData)
    {
        // For the same server as last time, the history is unchanged and both IDs are written as
        // they are. For a different server, that server becomes ID1 and the old ID1 moves to ID2.
        // Example: with 1/-1 stored, logging into server 5 stores 5/1.
        if (m_LastServerID1 == serverData.ID)
        {
            LuaFramework.Util.SetInt("LastServerID1", m_LastServerID1);
            LuaFramework.Util.SetInt("LastServerID2", m_LastServerID2);
        }
        else
        {
            LuaFramework.Util.SetInt("LastServerID1", serverData.ID);
            LuaFramework.Util.SetInt("LastServerID2", m_LastServerID1);
            m_LastServerID2 = m_LastServerID1;
            m_LastServerID1 = serverData.ID;
        }
        // An empty name is skipped, so the earlier stored name remains. m_AccountName in memory is
        // not changed by this method.
        if (accountName != string.Empty)
        {
            LuaFramework.Util.SetString("AccountName", accountName);
        }
    }

    /// <summary>
    /// Returns a fixed display string; it is not read from or written to storage.
    /// </summary>
    public String gameName
    {
        get { return "石器总动员"; }
    }
}
