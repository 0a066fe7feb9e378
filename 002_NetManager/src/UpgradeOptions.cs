/// <summary>
/// 强化类型
/// </summary>
public enum UpgradeOptionType
{
    /// <summary>
    /// 口粮生产速度
    /// </summary>
    FoodSpeed = 1,
    /// <summary>
    /// 最大口粮上限
    /// </summary>
    FoodMax = 2,
    /// <summary>
    /// 城墙生命
    /// </summary>
    CityHp =4,
    /// <summary>
    /// 英雄技能伤害
    /// </summary>
    SkillAtk = 3,
    /// <summary>
    /// 口粮获取
    /// </summary>
    FoodObtain = 5,
    /// <summary>
    /// 技能冷却时间
    /// </summary>
    SkillCD = 6,
    /// <summary>
    /// 兵种强化伤害
    /// </summary>
    SoldierAtk = 7,
    /// <summary>
    /// 兵种强化生命
    /// </summary>
    SoldierHp = 8,
    
}
/// <summary>
/// 升级阶段
/// </summary>
public enum UpgradeStage
{
    /// <summary>
    /// 普通
    /// </summary>
    Normal = 1,
    /// <summary>
    /// 精英
    /// </summary>
    Expert = 2,
    /// <summary>
    /// 大师
    /// </summary>
    Master = 3,
}
/// <summary>
/// 选项状态
/// </summary>
public enum UpgradeState
{
    /// <summary>
    /// 常规升级
    /// </summary>
    Upgrade=0,
    /// <summary>
    /// 阶级提升
    /// </summary>
    ShengJie=1,
}
