/*
 * Holds the player's task counters and per-stage clear counts in one lazily created shared
 * instance, which the quest classes read when they work out progress. Init must run first. It
 * loads the TaskOtherData counters and the normal and special stage lists from PlayerDataManager,
 * and every other method dereferences those fields. Game code raises the counters through the Add
 * methods, and quests read them back in their Init and CheckCondition.
 */
using UnityEngine;
using System.Collections.Generic;


public class DataCollectionSystem
{
    //任务的统计数据

     public TaskOtherData  TaskOtherData;

     /// <summary>
     /// Entries are keyed by copiesId and hold a clear count in clearC. Looking up an unknown id
     /// appends a zero entry, so these lists can grow on reads.
     /// </summary>
     public List<stageData> normalStageInfo;
     public List<stageData> specialStageInfo;

    public DataCollectionSystem()
   {

   }
    //单例
    private static DataCollectionSystem instance = null;
    /// <summary>
    /// Created on first call with no locking. Init is a separate step, so the fields stay null
    /// until it is called.
    /// </summary>
    public static DataCollectionSystem GetInstance()
    {
        if (instance == null) {
            instance = new DataCollectionSystem();
        }
        return instance;
    }
    //初始化
	public void Init(){

        TaskOtherData = new TaskOtherData();
        normalStageInfo = new List<stageData>();
        specialStageInfo = new List<stageData>();

        TaskOtherData = PlayerDataManager.GetInstance().taskOther.Value;
        normalStageInfo = PlayerDataManager.GetInstance().normalData.Value;
        specialStageInfo  = PlayerDataManager.GetInstance().specialData.Value; 
	}




    public int PassNormalCount(int id)
    {
        for (int i = 0; i < normalStageInfo.Count; i++)
        {
            if (normalStageInfo[i].copiesId == id)
            {
                return normalStageInfo[i].clearC;
            }
        }

        // A missing stage is recorded with zero clears so a later AddPassNormalCount can find it.
        // For example, PassNormalCount(5) on an empty list appends an entry for 5 with 0 clears
        // and returns 0, and AddPassNormalCount(5) then makes it 1.
        stageData newStage = new stageData();
        newStage.copiesId = id;
        newStage.clearC = 0;
        normalStageInfo.Add(newStage);

        return 0;


    }
    /// <summary>
    /// Raises only entries already in the list. An id that was never loaded or looked up is
    /// ignored, and every entry with a matching id is raised.
    /// </summary>
    public void AddPassNormalCount(int id)
    {

        for (int i = 0; i < normalStageInfo.Count; i++)
        {
            if (normalStageInfo[i].copiesId == id)
            {
                normalStageInfo[i].clearC++;

            }
        }
    }
    public int PassSpecialCount(int id)
    {
        for (int i = 0; i < specialStageInfo.Count; i++)
        {
            if (specialStageInfo[i].copiesId == id)
            {
                return specialStageInfo[i].clearC;
            }
        }
        
        stageData newStage = new stageData();
        newStage.copiesId = id;
        newStage.clearC = 0;
        specialStageInfo.Add(newStage);

        return 0;
    }

    public void AddPassSpecialCount(int id)
    {

        for (int i = 0; i < specialStageInfo.Count; i++)
        {
            if (specialStageInfo[i].copiesId == id)
            {
                specialStageInfo[i].clearC++;

            }
        }
    }

    public void AddFriendFight()
    {
        TaskOtherData.fBCount++;
    }
    public void AddPassNormalFight()
    {
        TaskOtherData.comCopies++;
    }
    /// <summary>
    /// This overload overwrites comCopies with the given value instead of adding one.
    /// </summary>
    public void AddPassNormalFight(int id)
    {
        TaskOtherData.comCopies = id;
    }
    public void AddPassSpecialFight()
    {
        TaskOtherData.sCopies++;
    }
    public void AddPassSpecialFight(int id)
    {
        TaskOtherData.sCopies = id;
    }
    public void AddEndLessFight()
    {
        TaskOtherData.endlessC++;
    }
    public void AddArenaFight()
    {
        TaskOtherData.arenaC++;
    }
    public void AddRegisterDay()
    {
        TaskOtherData.signC++;
    }
}
