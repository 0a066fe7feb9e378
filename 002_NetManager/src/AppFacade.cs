using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The one facade: commands run by message name, views subscribed to message names, and the
/// managers by key (the MonoBehaviour ones are components of the "GameManager" object).
/// </summary>
public class AppFacade
{
    private static AppFacade _instance;

    private GameObject m_GameManager;
    private Dictionary<string, Type> m_Commands = new Dictionary<string, Type>();
    private Dictionary<string, List<IView>> m_Views = new Dictionary<string, List<IView>>();
    private Dictionary<string, object> m_Managers = new Dictionary<string, object>();

    public static AppFacade Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    public void StartUp()
    {
        RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
        SendMessageCommand(NotiConst.START_UP, null);
    }

    public void RegisterCommand(string name, Type commandType)
    {
        m_Commands[name] = commandType;
    }

    /// <summary>
    /// A registered command runs the message; a message with no command goes to the views
    /// registered for it.
    /// </summary>
    public void SendMessageCommand(string name, object body)
    {
        Message message = new Message(name, body);
        Type commandType;
        if (m_Commands.TryGetValue(name, out commandType))
        {
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            command.Execute(message);
        }
        else
        {
            NotifyViews(message);
        }
    }

    public void NotifyViews(IMessage message)
    {
        List<IView> views;
        if (!m_Views.TryGetValue(message.Name, out views))
        {
            return;
        }
        // A copy, so a view may unsubscribe while it is handling the message.
        foreach (IView view in views.ToArray())
        {
            view.OnMessage(message);
        }
    }

    public void RegisterMessage(IView view, List<string> messages)
    {
        foreach (string name in messages)
        {
            List<IView> views;
            if (!m_Views.TryGetValue(name, out views))
            {
                views = new List<IView>();
                m_Views.Add(name, views);
            }
            if (!views.Contains(view))
            {
                views.Add(view);
            }
        }
    }

    public void RemoveMessage(IView view, List<string> messages)
    {
        foreach (string name in messages)
        {
            List<IView> views;
            if (m_Views.TryGetValue(name, out views))
            {
                views.Remove(view);
            }
        }
    }

    /// <summary>
    /// A later manager under the same key replaces the earlier one (a new start after the scene
    /// was emptied).
    /// </summary>
    public void AddManager(string typeName, object obj)
    {
        m_Managers[typeName] = obj;
    }

    public T AddManager<T>(string typeName) where T : Component
    {
        if (m_GameManager == null)
        {
            m_GameManager = GameObject.Find("GameManager");
        }
        T manager = m_GameManager.AddComponent<T>();
        m_Managers[typeName] = manager;
        return manager;
    }

    public T GetManager<T>(string typeName) where T : class
    {
        object manager;
        if (!m_Managers.TryGetValue(typeName, out manager))
        {
            return null;
        }
        return manager as T;
    }
}
