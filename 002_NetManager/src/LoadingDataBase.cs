/*
 * Defines loading tasks, each named by a quest name, that a host polls with Update(dt) until
 * IsFinish turns true. The Update of the base and net variants does nothing, so they stay
 * unfinished until the host removes them. The event variant adds up elapsed time and, once that
 * passes its interval, marks itself finished and invokes its callback. Each type's static Create
 * builds an instance and runs Init, returning null if Init returns false.
 */
using System;

public class LoadingDataBase
{
    public delegate void CallBack();

    protected string m_QuestName = null;
    public string QuestName
    {
        get { return m_QuestName; }
    }

    protected bool m_IsFinish = false;
    public bool IsFinish
    {
        get { return m_IsFinish; }
    }

    public static LoadingDataBase Create(string questName)
    {
        LoadingDataBase loadingData = new LoadingDataBase();
        if (loadingData != null && loadingData.Init(questName))
        {
            return loadingData;
        }
        return null;
    }

    public virtual bool Init(string questName)
    {
        m_QuestName = questName;
        return true;
    }

    public virtual void Update(float dt)
    {

    }
}

public class LoadingNetData : LoadingDataBase
{
    public static LoadingNetData Create(string questName)
    {
        LoadingNetData loadingData = new LoadingNetData();
        if (loadingData != null && loadingData.Init(questName))
        {
            return loadingData;
        }
        return null;
    }

    public override bool Init(string questName)
    {
        m_QuestName = questName;
        return true;
    }

    public override void Update(float dt)
    {

    }
}


public class LoadingNetEventData : LoadingNetData
{
    private float m_LifeTime = 0f;
    private float m_Interval = 0f;
    private LoadingDataBase.CallBack m_OnEvent;

    public static LoadingNetEventData Create(string questName, float interval, LoadingDataBase.CallBack func)
    {
        LoadingNetEventData loadingData = new LoadingNetEventData();
        if (loadingData != null && loadingData.Init(questName, interval, func))
        {
            return loadingData;
        }
        return null;
    }

    /// <summary>
    /// This overload stores the name through base.Init, then keeps the interval and callback that
    /// Update uses.
    /// </summary>
    public Boolean Init(string questName, float interval, LoadingDataBase.CallBack func)
    {
        base.Init(questName);
        m_Interval = interval;
        m_OnEvent = func;

        return true;
    }

    public override void Update(float dt)
    {
        if (m_IsFinish)
        {
            return;
        }

        // Example: interval 8 and dt about 0.016 per frame; after roughly 500 frames m_LifeTime
        // passes 8 and the callback fires. The test is strictly greater than.
        m_LifeTime += dt;
        if (m_LifeTime > m_Interval)
        {
            // The flag is set before the callback, so later Updates return at the top and the
            // callback runs only once.
            m_IsFinish = true;
            // With no callback the task just finishes silently.
            if (m_OnEvent != null)
            {
                m_OnEvent();
            }
        }
    }
}
