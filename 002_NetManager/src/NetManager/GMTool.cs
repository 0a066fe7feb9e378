using UnityEngine;
using Fight;
using SimpleJson;

namespace NetManager
{
    /// <summary>
    /// GM命令集合
    /// </summary> 
    public class GMTool
    {
    }
}
