/*
 * Builds the collection screen's lists. Init keeps only soldiers flagged to show and sorts them by
 * BaseId, then by star. Each run of one BaseId becomes a head holding its index range. Init then
 * marks a soldier family as rewarded when its id is among the player's rewarded groups, and wraps
 * every monster row. Every Init replaces all lists, so readers see only the latest call.
 */
using System.Collections.Generic;

/// <summary>
/// The lists the collection (图鉴) screen shows, built by Init from the tables and from the
/// collection data PlayerDataManager holds (the player's own, or a friend's when isFriend).
/// </summary>
public class CollectionDataManager
{
    private static CollectionDataManager instance = null;

    /// <summary>
    /// Read by CollectionGroup.Refresh to hide the claim button on a friend's collection.
    /// </summary>
    public bool IsFriend;
    /// <summary>Every soldier shown in the collection, by BaseId and then star.</summary>
    public List<CollectSoldierData> SoldierDataList = new List<CollectSoldierData>();
    /// <summary>One head per BaseId, covering that soldier's stars in SoldierDataList.</summary>
    public List<CollectGroupData> SoldierGroupDataList = new List<CollectGroupData>();
    /// <summary>One per soldier family, with whether its reward was taken.</summary>
    public List<CollectSoldierGroupData> SoldierGroupList = new List<CollectSoldierGroupData>();
    public List<CollectMonsterData> MonsterDataList = new List<CollectMonsterData>();

    public static CollectionDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new CollectionDataManager();
        }
        return instance;
    }

    /// <summary>
    /// The next GetInstance makes a fresh instance with empty lists, so Init must run again before
    /// the lists are read.
    /// </summary>
    public static void ResetInstance()
    {
        instance = null;
    }

    public void Init(bool isFriend)
    {
        IsFriend = isFriend;

        List<SoldierBase> soldiers = new List<SoldierBase>();
        List<SoldierBase> allSoldiers = ManagerHelper.GetDBDataManager().GetSoldierList();
        for (int i = 0; i < allSoldiers.Count; i++)
        {
            if (allSoldiers[i].Show == 1)
            {
                soldiers.Add(allSoldiers[i]);
            }
        }
        // Orders by BaseId, then by Star within one BaseId; BaseId 3 star 5 comes after BaseId 3
        // star 2 and before BaseId 4 star 1.
        soldiers.Sort(delegate(SoldierBase x, SoldierBase y)
        {
            if (x.BaseId != y.BaseId)
            {
                return x.BaseId - y.BaseId;
            }
            return x.Star - y.Star;
        });

        SoldierDataList = new List<CollectSoldierData>();
        SoldierGroupDataList = new List<CollectGroupData>();
        CollectGroupData group = null;
        for (int i = 0; i < soldiers.Count; i++)
        {
            // GroupId is the head's index in the strip.
            if (group == null || soldiers[i].BaseId != soldiers[i - 1].BaseId)
            {
                // A head starts at the first soldier and wherever BaseId changes; the null test
                // holds only at index 0, so soldiers[i - 1] is never read out of range.
                group = new CollectGroupData();
                group.GroupId = SoldierGroupDataList.Count;
                group.StartIndex = i;
                SoldierGroupDataList.Add(group);
            }
            // Moved on with each soldier, so it ends at the group's last index: sorted BaseIds 3,
            // 3, 4 give head 0 covering 0 to 1 and head 1 covering 2 to 2.
            group.EndIndex = i;

            CollectSoldierData soldierData = new CollectSoldierData();
            soldierData.SoldierData = soldiers[i];
            SoldierDataList.Add(soldierData);
        }

        List<CollectionGroupData> rewardedGroups = PlayerDataManager.GetInstance().CollectionGroupDataList.Value;
        List<SoldierFamilyDB> families = ManagerHelper.GetDBDataManager().GetSoldierFamilyList();
        SoldierGroupList = new List<CollectSoldierGroupData>();
        for (int i = 0; i < families.Count; i++)
        {
            CollectSoldierGroupData groupData = new CollectSoldierGroupData();
            groupData.GroupId = families[i].Id;
            // A family counts as rewarded when any entry matches, so duplicate entries change
            // nothing.
            for (int j = 0; j < rewardedGroups.Count; j++)
            {
                if (rewardedGroups[j].GroupId == groupData.GroupId)
                {
                    groupData.IsGetReward = true;
                }
            }
            SoldierGroupList.Add(groupData);
        }

        List<MonsterBase> monsters = SQLiteDataManager.GetInstance().GetMonsterList();
        MonsterDataList = new List<CollectMonsterData>();
        for (int i = 0; i < monsters.Count; i++)
        {
            CollectMonsterData monsterData = new CollectMonsterData();
            monsterData.MonsterData = monsters[i];
            MonsterDataList.Add(monsterData);
        }
    }

    /// <summary>
    /// Returns null when no family has this id.
    /// </summary>
    public CollectSoldierGroupData GetSoldierGroupData(int groupId)
    {
        return SoldierGroupList.Find(data => data.GroupId == groupId);
    }
}
