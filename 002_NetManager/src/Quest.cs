/*
 * Base type for every quest kind. Init copies the target count, open level, group and starting
 * state from a TaskDB row. Subclasses override CheckCondition to refresh CurProgress and State,
 * which TaskDataManager and the task list UI then read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Quest {

	protected int m_QuestId;//任务id
	protected int m_Progress;//任务进度
	protected int m_CurProgress;//目前任务进度
	protected TaskDB m_TaskData;//任务数据
	protected List<TaskDB> m_Reward = new List<TaskDB>();//任务奖励数据

    /// <summary>
    /// Stays -1 while the quest is not open. TaskDataManager keeps a quest whose State is -1 in its
    /// wait list.
    /// </summary>
    protected int m_State  = -1;

    protected int m_OpenLevel = -1;//开启任务的级别

    /// <summary>
    /// TaskDataManager.LevelCheck compares this as text so that only one current quest per group is
    /// open at a time.
    /// </summary>
    protected string m_TaskGroup = string.Empty;


    public int QuestId 
    {
        get { return m_QuestId; }
    }

	public List<TaskDB> RewardList
	{
		get{return m_Reward;}
	}

    public int State
    {
        get { return m_State; }
        set { m_State = value; }
    }

    public int Progress
    {
        get { return m_Progress; }
    }

    public int CurProgress
    {
        get { return m_CurProgress; }
    }

    public int OpenLevel
    {
        get { return m_OpenLevel; }
    }

    public string TaskGroup
    {
        get { return m_TaskGroup; }
    }
    
    public TaskDB TaskData
    {
        get { return m_TaskData; }
    }

    public virtual void Init(TaskDB taskDB, int progress, int status){

        m_TaskData = taskDB;
        m_QuestId = taskDB.Id;
        m_State = status;
        m_Progress = taskDB.Count;

        m_OpenLevel = taskDB.Level;

        m_TaskGroup = taskDB.MGroup.ToString();
	}

	public virtual void Destroy(){
	}

	/**
	 *定时任务更新 
	 */
	public virtual void OnFixQuestEvent(EventCustom ev){
		}

    public virtual void CheckCondition()
    {

    }
	/**
	 *生成奖励数据 
	 */
	public virtual void InitReward(string reward){

	}
}
