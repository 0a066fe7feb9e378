using System.Collections.Generic;

/// <summary>
/// Int values handed from one scene to the next ("SoldierId", "BattleId", "TempDiamond"...). A key
/// never set reads 0.
/// </summary>
public class SceneShardData
{
    private static SceneShardData instance = null;

    private Dictionary<string, int> m_IntDic = new Dictionary<string, int>();

    public static SceneShardData GetInstance()
    {
        if (instance == null)
        {
            instance = new SceneShardData();
        }
        return instance;
    }

    public void SetInt(string key, int value)
    {
        m_IntDic[key] = value;
    }

    public int GetInt(string key)
    {
        int value;
        m_IntDic.TryGetValue(key, out value);
        return value;
    }

    public void AddInt(string key, int value)
    {
        SetInt(key, GetInt(key) + value);
    }
}
