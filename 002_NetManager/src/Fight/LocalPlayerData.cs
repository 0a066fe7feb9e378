using System.Collections.Generic;

namespace Fight
{
    /// <summary>
    /// One side of a fight as the entry reply gives it: who it is (Info, for an opponent), its A and
    /// B teams (five slots each, null when empty) and the helper's soldiers.
    /// </summary>
    public class LocalPlayerData
    {
        public RankBase Info;
        public List<PlayerSoldier> TeamAList = new List<PlayerSoldier>();
        public List<PlayerSoldier> TeamBList = new List<PlayerSoldier>();
        public List<PlayerSoldier> SupportList = new List<PlayerSoldier>();
    }
}
