/// <summary>
/// 战斗类型. Battle is a stage result shown on the win/lose screen; the others are the battle types
/// of the settlement reply (Acient is the endless mode, SanguoStage the special copies).
/// </summary>
public enum BattleType
{
    Battle,
    Stage,
    Acient,
    Boss,
    Arena,
    SanguoStage,
    Friend,
}
