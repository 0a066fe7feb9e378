using UnityEngine;

namespace Fight
{
    /// <summary>
    /// The field of the fight: the copy fought (BattleId), the enemy wall and where both walls stand.
    /// </summary>
    public class FightInfo
    {
        public int BattleId;
        public float CityWalMaxHp = 1800.0f;
        public string CityWallSkin = "WallLeft1";
        public Vector3 LeftPoint = new Vector3(-560.0f, 0.0f, 0.0f);
        public Vector3 RightPoint = new Vector3(560.0f, 0.0f, 0.0f);

        public FightInfo(int battleId)
        {
            BattleId = battleId;
        }
    }
}
