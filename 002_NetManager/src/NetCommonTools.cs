using System.Text.Json;
using System.Text.Json.Serialization;
using SimpleJson;

/// <summary>
/// Maps a server reply onto the game's classes by field and property name.
/// </summary>
public static class NetCommonTools
{
    static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
    {
        IncludeFields = true,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
    };

    /// <summary>A reply {code, errcode, data} with data read as T.</summary>
    public static CommonResult<T> AnalysisData<T>(object eventValue)
    {
        return JsonSerializer.Deserialize<CommonResult<T>>(eventValue.ToString(), s_Options);
    }

    public static T MapData<T>(JsonObject json)
    {
        return JsonSerializer.Deserialize<T>(json.ToString(), s_Options);
    }
}
