using System.Collections.Generic;

/// <summary>
/// Reply of connector.battleHandler.getCopiesData.
/// </summary>
public class NetPlayerCopiesData
{
    public List<int> chapter;
    public List<SpecialInfoData> specialInfo;
    public List<NormalCopiesData> star;
}
