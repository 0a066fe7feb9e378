using System.Collections.Generic;

namespace Fight
{
    /// <summary>The player's treasures, whose set bonuses (Num) the fight adds.</summary>
    public class TreasureAddition
    {
        public List<TreasureIntData> Treasures;

        public static TreasureAddition Create(List<TreasureIntData> treasures)
        {
            TreasureAddition addition = new TreasureAddition();
            addition.Treasures = treasures;
            return addition;
        }
    }
}
