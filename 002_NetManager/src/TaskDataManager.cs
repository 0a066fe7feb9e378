/*
 * Holds the player's quests in three lists (current, waiting and ended) and moves them between
 * these. init rebuilds the lists from saved task data and SQLite task rows, creating each quest
 * through taskDBDealWith, which picks the Quest subclass from ConType and files the quest by its
 * starting state. LevelCheck then rechecks quests, and a check that opens a quest calls UpdateTask
 * to move it from waiting to current. AddComPleTask moves a claimed quest to the ended list and
 * queues its follow-up. DataCollectionSystem must already be initialized, because quest Init reads
 * its counters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TaskDataManager {

        /// <summary>
        /// 当前进行中的任务.
        /// </summary>
        public List<Quest> m_currentTaskList = new List<Quest>();

        /// <summary>
        /// 已完成的任务.
        /// </summary>
        public List<Quest> m_endTaskList = new List<Quest>();

        /// <summary>
        /// 未开始的任务.
        /// </summary>
        public List<Quest> m_waitTaskList = new List<Quest>();

        /// <summary>
        ///   是否需要特征
        /// </summary>
        public bool needFeature = true;

    public TaskDataManager()
    {

    }

    //单例
    private static TaskDataManager instance = null;
    /// <summary>
    /// Created lazily with no locking. The lists stay empty until init runs.
    /// </summary>
    public static TaskDataManager GetInstance()
    {
        if (instance == null) {
            instance = new TaskDataManager();
        }
        return instance;
    }
	
    //初始化
	public void init(){


        //重置上一次登陆角色的数据
        m_currentTaskList = new List<Quest>();
        m_endTaskList = new List<Quest>();
        m_waitTaskList = new List<Quest>();

        //保存在player pref 上的数据 
        List<TaskData> playerLocalTaskData = PlayerDataManager.GetInstance().TaskListData.Value;
        // Saved tasks carry id, progress and status. The ended ids are passed along with the saved
        // tasks to GetWaitTaskData to select the wait rows.
        List<int> endTaskData = PlayerDataManager.GetInstance().endtaskData.Value;


        //初始没有任务进度的状态

        //初始化未开始的任务列表
        List<TaskDB> waitTaskDBData = SQLiteDataManager.GetInstance().GetWaitTaskData(playerLocalTaskData,endTaskData);
        // Wait rows are built with progress 0 and status -1. Because Quest.Init copies status into
        // State, these quests always land in the wait list.
        for (int i = 0;i<waitTaskDBData.Count;i++)
        {
            taskDBDealWith(waitTaskDBData[i], 0, -1);
        }

        //初始化进行中的
       
        List<TaskDB> NormalTaskDBData = SQLiteDataManager.GetInstance().GetNormalTaskData();
        List<TaskDB> TimeTaskDBData = SQLiteDataManager.GetInstance().GetTimeTaskData();
        
        // A normal or timed row becomes a quest only when a saved task has the same id, and it
        // then takes that saved progress and status. Each matching saved entry creates its own
        // quest, so a duplicated id yields two quests.
        for (int i = 0;i<NormalTaskDBData.Count;i++)
        {
            for(int j =0;j<playerLocalTaskData.Count;j++)
            {
                if(NormalTaskDBData[i].Id == playerLocalTaskData[j].id )
                {
                    taskDBDealWith(NormalTaskDBData[i],playerLocalTaskData[j].progress,playerLocalTaskData[j].status);
                }
            }
        }

        for (int i = 0;i<TimeTaskDBData.Count;i++)
        {
            for(int j =0;j<playerLocalTaskData.Count;j++)
            {
                if(TimeTaskDBData[i].Id == playerLocalTaskData[j].id )
                {
                    taskDBDealWith(TimeTaskDBData[i],playerLocalTaskData[j].progress,playerLocalTaskData[j].status);
                }
            }
        }
        if (m_currentTaskList.Count != 0)
        {
            CurrentTaskSort();
        }
	}

    /// <summary>
    /// A wait quest is skipped while a current quest shares its TaskGroup, so only one quest per
    /// group is active. The wait list is walked from its end because CheckCondition can move the
    /// quest out of it through UpdateTask.
    /// </summary>
    public void LevelCheck()
    {
        for (int i = m_waitTaskList.Count - 1; i >= 0; i--)
        {
            bool found = false;
            for (int j = 0; j < m_currentTaskList.Count; ++j)
            {
                if (m_currentTaskList[j].TaskGroup == m_waitTaskList[i].TaskGroup)
                {
                    found = true;
                    break;
                }
            }
            // A quest promoted earlier in this loop now sits in the current list, so any
            // lower-index wait quest of the same group is skipped in the same pass.
            if (found)
                continue;

            m_waitTaskList[i].CheckCondition();
        }

        // Runs after the wait loop, so quests promoted just now are checked a second time. A
        // current quest whose check gives -1 stays in the current list.
        for (int i = 0; i < m_currentTaskList.Count; i++)
        {
            m_currentTaskList[i].CheckCondition();
        }
    }
    /// <summary>
    /// 处理任务数据,按类型添加到进行中任务
    /// 或者待领取任务.
    /// </summary>
    /// <param name="taskDB"></param>
    private void taskDBDealWith(TaskDB taskDB,int progress,int status)
    {
        // Each branch builds the quest matching ConType, runs Init with the given progress and
        // status, and adds the quest to the current list unless its State is -1. The Param-parsing
        // types throw on a malformed Param, and then nothing is added.
        if(taskDB.ConType == (int)QuestType.PLAYER_LEVEL)
        {
            QuestPlayerLevel quest = new QuestPlayerLevel();
            quest.Init(taskDB, progress,status);
            if(quest.State != -1)
            {
                m_currentTaskList.Add(quest);

                
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.SOLDIER_LEVEL)
        {
            QuestSoliderLevel quest = new QuestSoliderLevel();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);             
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.GET_SOLDIER)
        {
            QuestGetSolider quest = new QuestGetSolider();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.HELP_FRIEND)
        {
            QuestHelpFriend quest = new QuestHelpFriend();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.FRIEND_FIGHT)
        {
            QuestFriendFight quest = new QuestFriendFight();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.PASS_NORMAL)
        {
            QuestPassNormal quest = new QuestPassNormal();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.PASS_SPECIAL)
        {
            QuestPassSpecial quest = new QuestPassSpecial();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.ENDLESS_FIGHT)
        {
            QuestEndLessFight quest = new QuestEndLessFight();
            quest.Init(taskDB, progress, status);         
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.ARENA_FIGHT)
        {
            QuestArenaFight quest = new QuestArenaFight();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.TECHNOLOGY)
        {
            QuestTechnologyInfo quest = new QuestTechnologyInfo();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if (taskDB.ConType == (int)QuestType.REGISTER_DAY)
        {
            QuestRegisterDay quest = new QuestRegisterDay();
            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        } 
        else if(taskDB.ConType == (int)QuestType.PASS_NORMAL_SPECIAL)
        {
            QuestPassNormalID quest = new QuestPassNormalID();

            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        else if(taskDB.ConType == (int)QuestType.PASS_NORMAL_SPECIAL_ID)
        {
            // PASS_NORMAL_SPECIAL_ID rows are dropped without creating a quest, as is any ConType
            // that no branch names.
            return;
        }
        else if(taskDB.ConType == (int)QuestType.SOLDIER_LEVEL_ID)
        {
            QuestSoliderIdLevel quest = new QuestSoliderIdLevel();

            quest.Init(taskDB, progress, status);
            if (quest.State != -1)
            {
                m_currentTaskList.Add(quest);
            }
            else
            {
                m_waitTaskList.Add(quest);
            }
        }
        
    }

    /// <summary>
    /// 进行任务完毕.
    /// </summary>
    /// <param name="taskId">Recv task identifier.</param>
    public void AddComPleTask(int taskId)
    {
        for (int i = 0; i < m_currentTaskList.Count; i++)
        {
            if (m_currentTaskList[i].QuestId == taskId)
            {
                // HAS_GOT is set before the move, so the ended list holds the quest in its claimed
                // state. DeleteTask then calls Destroy and takes it out of the current list.
                m_currentTaskList[i].State = (int)QuestType_ConditionState.HAS_GOT;
                m_endTaskList.Add(m_currentTaskList[i]);
                DeleteTask(m_currentTaskList[i]);
            }
        }

        // The follow-up task from SQLite, if any, enters with status -1. It therefore always
        // starts in the wait list until a later LevelCheck opens it.
        TaskDB nextTask = SQLiteDataManager.GetInstance().GetNextTaskData(taskId);
        if(nextTask!=null)
        {
            taskDBDealWith(nextTask,0,-1);
        }

        CurrentTaskSort();
    }

    /// <summary>
    /// 开放任务.
    /// </summary>
    /// <param name="questId">Quest identifier.</param>
    public void UpdateTask(int questId)
    {
        for (int i = 0; i < m_waitTaskList.Count; i++)
        {
            if (m_waitTaskList[i].QuestId == questId)
            {
                // Promotion sets the Task feature condition in FeatureManager and sets
                // needFeature. The quest is appended to the end of the current list, which is not
                // re-sorted here.
                FeatureManager.GetInstance().SetMeetCondition(Feature.Task, true);
                needFeature = true;
                m_currentTaskList.Add(m_waitTaskList[i]);
                m_waitTaskList.Remove(m_waitTaskList[i]);
            }
        }
    }

    /// <summary>
    /// 删除任务.
    /// </summary>
    /// <param name="quest">Quest.</param>
    public void DeleteTask(Quest quest)
    {
        // List.Remove matches this exact Quest object, and a quest not in the current list is left
        // where it is.
        quest.Destroy();
        m_currentTaskList.Remove(quest);
    }


    /// <summary>
    /// 任务根据QuestId 排序.
    /// </summary>
    public void CurrentTaskSort()
    {
        // Sorts by ascending QuestId. For ids 7 and 3 the delegate returns 4, so 3 comes first.
        // List.Sort is not stable, so quests with equal ids may swap.
        m_currentTaskList.Sort(delegate(Quest q1, Quest q2) { return q1.QuestId - q2.QuestId; });
    }
}
