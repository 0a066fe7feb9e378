namespace Fight
{
    /// <summary>
    /// A soldier as the fight uses it: its base row, its final stats (which Lua may change) and the
    /// food it costs to send out.
    /// </summary>
    public class BattleSoldier
    {
        public PlayerSoldier Soldier;
        public SoldierBase BaseData;
        public float HP;
        public float Atk;
        public float MoveSpeed;
        public float Dodge;
        public float Food;

        public BattleSoldier(PlayerSoldier soldier)
        {
            Soldier = soldier;
            BaseData = soldier.GetBaseData();
            HP = soldier.SoldierHP;
            Atk = soldier.SoldierAtk;
            MoveSpeed = soldier.SoldierMoveSpeed;
            Dodge = soldier.SoldierDodge;
            Food = soldier.SoldierFood;
        }
    }
}
