/// <summary>
/// 奖励类型, the item type column of the reward tables: 0 体力, 1 精力, 3 金币, 4 友情, 5 士兵,
/// 6 道具技能, 7 材料, 9 经验.
/// </summary>
public enum EItemType
{
    Power,
    SpecialPower,
    SpecialSp,
    Gold,
    FriendShip,
    Soldier,
    Skill,
    Item,
    Hero,
    EXP,
    Medai,
}
