/*
 * A MonoBehaviour base that reaches the shared AppFacade singleton and forwards message
 * registration and removal to it. It also fetches the Lua, resource and timer managers from the
 * facade by ManagerName on first read and caches each one. Subclasses override OnMessage to handle
 * the messages.
 */
using System.Collections.Generic;
using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;

/// <summary>
/// Base of the managers and of LuaBehaviour: the facade, the managers it holds, and a view's
/// subscription to message names (delivered to OnMessage).
/// </summary>
public class View : MonoBehaviour, IView
{
    /// <summary>
    /// These caches stay null until the matching property is first read. While a cache is null,
    /// each read asks the facade again.
    /// </summary>
    private LuaScriptMgr m_LuaMgr;
    private ResourcesManager m_ResMgr;
    private TimerManager m_TimerMgr;

    /// <summary>
    /// The default is empty, so a view that registers names without overriding this does nothing
    /// with what it receives.
    /// </summary>
    public virtual void OnMessage(IMessage message)
    {
    }

    protected AppFacade facade
    {
        get { return AppFacade.Instance; }
    }

    protected void RegisterMessage(IView view, List<string> messages)
    {
        facade.RegisterMessage(view, messages);
    }

    protected void RemoveMessage(IView view, List<string> messages)
    {
        facade.RemoveMessage(view, messages);
    }

    protected LuaScriptMgr LuaManager
    {
        get
        {
            if (m_LuaMgr == null)
            {
                m_LuaMgr = facade.GetManager<LuaScriptMgr>(ManagerName.Lua);
            }
            return m_LuaMgr;
        }
        // Only the Lua manager can be assigned directly. An assigned value replaces the cached
        // facade lookup.
        set { m_LuaMgr = value; }
    }

    protected ResourcesManager ResManager
    {
        get
        {
            if (m_ResMgr == null)
            {
                m_ResMgr = facade.GetManager<ResourcesManager>(ManagerName.Resource);
            }
            return m_ResMgr;
        }
    }

    protected TimerManager TimerManger
    {
        get
        {
            if (m_TimerMgr == null)
            {
                m_TimerMgr = facade.GetManager<TimerManager>(ManagerName.Timer);
            }
            return m_TimerMgr;
        }
    }
}
