using System.Collections.Generic;

/// <summary>
/// 副本数据: the chapters whose reward is claimed, the special chapters and the stars of the
/// normal copies.
/// </summary>
public class PlayerCopiesData
{
    public List<int> chapter;
    public List<SpecialInfoData> specialInfo;
    public List<NormalCopiesData> star;
}
