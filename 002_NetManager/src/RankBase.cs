using System.Collections.Generic;

/// <summary>
/// 排行信息: one row of an arena, boss or endless ranking. PType is the player class (1 to 3),
/// Grade the arena grade (-1 for none).
/// </summary>
public class RankBase
{
    public int Id;
    public int PlayerId;
    public string Nick;
    public int HeadId;
    public int Lv;
    public int PType;
    public int Rank;
    public int Score;
    public int Grade;
    public int State;
    public int Count;
    public List<RewardInfo> Reward;

    /// <summary>The player's own row from its arena standing.</summary>
    public static RankBase Create(NetArenaRank data)
    {
        RankBase rank = new RankBase();
        rank.Rank = data.Rank;
        rank.Score = data.Score;
        rank.Grade = data.Grade;
        rank.State = data.State;
        rank.Reward = data.Reward;
        return rank;
    }
}
