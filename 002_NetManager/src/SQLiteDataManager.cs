using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Data.Sqlite;

/// <summary>
/// Serves the static data kept in the SQL file "gamedb" (Resources). LoadConfig builds an
/// in-memory database from it; each getter queries it with parameters and maps the columns onto
/// the row class by property name (a column without a property is skipped). Single-row getters
/// return null when nothing matches.
/// </summary>
public class SQLiteDataManager
{
    /// <summary>CopiesType of the special copies, which drop the evolve materials.</summary>
    const int SPECIAL_COPIES_TYPE = 4;

    private static SQLiteDataManager instance = null;
    private SqliteConnection m_Connection;

    public List<GuideDB> m_GuideData = new List<GuideDB>();

    public static SQLiteDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SQLiteDataManager();
        }
        return instance;
    }

    public void LoadConfig()
    {
        TextAsset sqlText = Resources.Load<TextAsset>("gamedb");
        m_Connection = new SqliteConnection("Data Source=:memory:");
        m_Connection.Open();
        using (SqliteCommand command = m_Connection.CreateCommand())
        {
            command.CommandText = sqlText.text;
            command.ExecuteNonQuery();
        }
        m_GuideData = Query<GuideDB>("SELECT * FROM guide ORDER BY Id");
    }

    List<T> Query<T>(string sql, params object[] values) where T : new()
    {
        List<T> list = new List<T>();
        using (SqliteCommand command = CreateCommand(sql, values))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                T row = new T();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    PropertyInfo property = typeof(T).GetProperty(reader.GetName(i));
                    if (property != null && !reader.IsDBNull(i))
                    {
                        property.SetValue(row, Convert.ChangeType(reader.GetValue(i), property.PropertyType), null);
                    }
                }
                list.Add(row);
            }
        }
        return list;
    }

    T QueryOne<T>(string sql, params object[] values) where T : class, new()
    {
        List<T> list = Query<T>(sql, values);
        return list.Count > 0 ? list[0] : null;
    }

    SqliteCommand CreateCommand(string sql, object[] values)
    {
        SqliteCommand command = m_Connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            command.Parameters.AddWithValue("@p" + i, values[i]);
        }
        return command;
    }

    //士兵与战斗
    public SoldierBase GetSoldierData(int id)
    {
        return QueryOne<SoldierBase>("SELECT * FROM soldier WHERE Id = @p0", id);
    }

    public SoldierBase GetSoldierData(int baseId, int star)
    {
        return QueryOne<SoldierBase>("SELECT * FROM soldier WHERE BaseId = @p0 AND Star = @p1", baseId, star);
    }

    public SoldierModel GetSoldierModelData(int id)
    {
        return QueryOne<SoldierModel>("SELECT * FROM soldiermodel WHERE Id = @p0", id);
    }

    public SoldierUpgrade GetSoldierUpgradeData(int level)
    {
        return QueryOne<SoldierUpgrade>("SELECT * FROM soldierupgrade WHERE Id = @p0", level);
    }

    public MonsterBase GetMonsterData(int id)
    {
        return QueryOne<MonsterBase>("SELECT * FROM monster WHERE Id = @p0", id);
    }

    public List<MonsterBase> GetMonsterList()
    {
        return Query<MonsterBase>("SELECT * FROM monster ORDER BY Id");
    }

    public BossMonsterBase GetBossData(int id)
    {
        return QueryOne<BossMonsterBase>("SELECT * FROM boss WHERE Id = @p0", id);
    }

    /// <summary>
    /// The boss copy of boss bossId.
    /// </summary>
    public BossCopies GetBossDBData(int bossId)
    {
        return QueryOne<BossCopies>("SELECT * FROM bosscopies WHERE BossId = @p0", bossId);
    }

    public AttackData GetAttackData(int id)
    {
        return QueryOne<AttackData>("SELECT * FROM attack WHERE Id = @p0", id);
    }

    public AttackEffect GetAttackEffectData(int id)
    {
        return QueryOne<AttackEffect>("SELECT * FROM attackeffect WHERE Id = @p0", id);
    }

    public TreasureFragment GetTreasureFragmentData(int id)
    {
        return QueryOne<TreasureFragment>("SELECT * FROM fragment WHERE Id = @p0", id);
    }

    //副本
    public CopiesDB GetCopiesDBData(int id)
    {
        return QueryOne<CopiesDB>("SELECT * FROM copies WHERE Id = @p0", id);
    }

    public List<CopiesItem> GetCopiesItem(int copiesId)
    {
        return Query<CopiesItem>("SELECT * FROM copiesitem WHERE CopiesId = @p0 ORDER BY Id", copiesId);
    }

    public List<CopiesItem> GetCopiesItem(int copiesId, int gdsType)
    {
        return Query<CopiesItem>("SELECT * FROM copiesitem WHERE CopiesId = @p0 AND GdsType = @p1 ORDER BY Id", copiesId, gdsType);
    }

    /// <summary>
    /// Ids of the special copies that drop the material, in ascending order.
    /// </summary>
    public List<int> GetSpecialCopiesIdList(int materialId)
    {
        List<CopiesDB> copies = Query<CopiesDB>("SELECT DISTINCT c.Id FROM copiesitem i JOIN copies c ON c.Id = i.CopiesId"
            + " WHERE i.GoodsId = @p0 AND c.CopiesType = @p1 ORDER BY c.Id", materialId, SPECIAL_COPIES_TYPE);
        List<int> list = new List<int>();
        for (int i = 0; i < copies.Count; i++)
        {
            list.Add(copies[i].Id);
        }
        return list;
    }

    public TrackDB GetTrackDBData(int battleId)
    {
        return QueryOne<TrackDB>("SELECT * FROM track WHERE Id = @p0", battleId);
    }

    /// <summary>The four rewards of chapter chapter.</summary>
    public ChapterReward GetChapterReward(int chapter)
    {
        return QueryOne<ChapterReward>("SELECT * FROM chapterreward WHERE Id = @p0", chapter);
    }

    public List<TowerBase> GetTowerBaseList(int battleId)
    {
        return Query<TowerBase>("SELECT * FROM tower WHERE BattleId = @p0 ORDER BY Id", battleId);
    }

    //玩家
    public SoldierExpInfo GetPlayerUpgradeData(int type, int level)
    {
        return QueryOne<SoldierExpInfo>("SELECT * FROM roleexp WHERE PType = @p0 AND Level = @p1", type, level);
    }

    public int GetPlayerMaxExp(int type, int level)
    {
        return GetPlayerUpgradeData(type, level).MaxExp;
    }

    public Miscellaneous GetMiscellData(int id)
    {
        return QueryOne<Miscellaneous>("SELECT * FROM miscellaneous WHERE Id = @p0", id);
    }

    /// <summary>
    /// A random message of the given type (1: loading tips).
    /// </summary>
    public MessageInfo GetRandomMessageInfo(int type)
    {
        return QueryOne<MessageInfo>("SELECT * FROM message WHERE Type = @p0 ORDER BY random() LIMIT 1", type);
    }

    public ReChargeDB GetReChargeData(int id)
    {
        return QueryOne<ReChargeDB>("SELECT * FROM recharge WHERE Id = @p0", id);
    }

    public List<ReChargeRewardDB> GetReChargeRewardData(int recId)
    {
        return Query<ReChargeRewardDB>("SELECT * FROM rechargereward WHERE RecId = @p0 ORDER BY Id", recId);
    }

    public List<FundReward> GetFundRewardInfo()
    {
        return Query<FundReward>("SELECT * FROM fund ORDER BY PType, Level");
    }

    public List<FriendApplyRewardDB> GetFriendApplyInfoList()
    {
        return Query<FriendApplyRewardDB>("SELECT * FROM friendapply ORDER BY Id");
    }

    //引导
    public GuideDB GetGuideById(int id)
    {
        return m_GuideData.Find(data => data.Id == id);
    }

    //任务
    public TaskDB GetActivityTaskDB(int id)
    {
        return QueryOne<TaskDB>("SELECT * FROM activitytask WHERE Id = @p0", id);
    }

    /// <summary>
    /// The rows of one activity group in Id order; the header row (ShowId 0) comes first.
    /// </summary>
    public List<TaskDB> GetActivityInfo(int groupId)
    {
        return Query<TaskDB>("SELECT * FROM activitytask WHERE MGroup = @p0 ORDER BY Id", groupId);
    }

    public List<TaskDB> GetNormalTaskData()
    {
        return Query<TaskDB>("SELECT * FROM task WHERE Type <> @p0 ORDER BY Id", (int)QuestType_ParserType.Timer);
    }

    public List<TaskDB> GetTimeTaskData()
    {
        return Query<TaskDB>("SELECT * FROM task WHERE Type = @p0 ORDER BY Id", (int)QuestType_ParserType.Timer);
    }

    /// <summary>
    /// Tasks not started yet: neither held by the player nor finished, and the first of their
    /// group (MGroup, in Id order) that is not finished.
    /// </summary>
    public List<TaskDB> GetWaitTaskData(List<TaskData> playerTasks, List<int> endTasks)
    {
        List<TaskDB> all = Query<TaskDB>("SELECT * FROM task ORDER BY Id");
        List<TaskDB> list = new List<TaskDB>();
        for (int i = 0; i < all.Count; i++)
        {
            if (endTasks.Contains(all[i].Id) || playerTasks.Exists(data => data.id == all[i].Id))
            {
                continue;
            }
            bool waiting = true;
            for (int j = 0; j < i; j++)
            {
                if (all[j].MGroup == all[i].MGroup && !endTasks.Contains(all[j].Id))
                {
                    waiting = false;
                    break;
                }
            }
            if (waiting)
            {
                list.Add(all[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// The task after taskId in its group, or null when taskId is the last one.
    /// </summary>
    public TaskDB GetNextTaskData(int taskId)
    {
        return QueryOne<TaskDB>("SELECT * FROM task WHERE MGroup = (SELECT MGroup FROM task WHERE Id = @p0)"
            + " AND Id > @p0 ORDER BY Id LIMIT 1", taskId);
    }

    /// <summary>
    /// The activity events whose group is open.
    /// </summary>
    public List<ActivityEventData> GetETypeList(List<int> openGroups)
    {
        List<ActivityEventData> all = Query<ActivityEventData>("SELECT * FROM activity ORDER BY MGroup");
        return all.FindAll(data => openGroups.Contains(data.MGroup));
    }

    //名字
    /// <summary>
    /// A family name and a given name, each picked at random from the name parts.
    /// </summary>
    public string GetGiveNameResult()
    {
        return RandomNamePart(1) + RandomNamePart(2);
    }

    string RandomNamePart(int type)
    {
        using (SqliteCommand command = CreateCommand("SELECT Name FROM randomname WHERE Type = @p0 ORDER BY random() LIMIT 1", new object[] { type }))
        {
            return (string)command.ExecuteScalar();
        }
    }

    /// <summary>
    /// False when the name holds a shielded word.
    /// </summary>
    public bool GetCheckNameResult(string name)
    {
        return GetShieldWords(name).Count == 0;
    }

    /// <summary>
    /// The text with each shielded word in it replaced by as many '*'.
    /// </summary>
    public string ShieldWords(string text)
    {
        List<string> words = GetShieldWords(text);
        for (int i = 0; i < words.Count; i++)
        {
            text = text.Replace(words[i], new string('*', words[i].Length));
        }
        return text;
    }

    List<string> GetShieldWords(string text)
    {
        List<string> words = new List<string>();
        using (SqliteCommand command = CreateCommand("SELECT Word FROM shieldword WHERE instr(@p0, Word) > 0", new object[] { text }))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                words.Add(reader.GetString(0));
            }
        }
        return words;
    }
}
