using SimpleJson;

/// <summary>
/// Maps a server reply onto the game's classes by field and property name, with LitJson as the
/// config tables are read.
/// </summary>
public static class NetCommonTools
{
    /// <summary>A reply {code, errcode, data} with data read as T.</summary>
    public static CommonResult<T> AnalysisData<T>(object eventValue)
    {
        return LitJson.JsonMapper.ToObject<CommonResult<T>>(eventValue.ToString());
    }

    public static T MapData<T>(JsonObject json)
    {
        return LitJson.JsonMapper.ToObject<T>(json.ToString());
    }
}
