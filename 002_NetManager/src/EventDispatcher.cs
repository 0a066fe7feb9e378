/*
 * Keeps one process-wide dispatcher that maps each event name to an EventListenerList holding
 * fixed and scene listeners. Register methods wrap a callback in an EventListener and file it
 * under that name. Net listeners are later removed by name and callback, while custom and fixed
 * ones are removed through the returned listener object. DispatchEvent runs the callbacks
 * registered for the event's name and then forwards every event to AppFacade as DispatchMessage. A
 * name's entry is dropped whenever a removal leaves both of its lists empty.
 */
using UnityEngine;
using System.Collections.Generic;

class NetEventDefine
{
    public string RESPONSE = "RESPONSE";
    public string NOTIFIG = "NOTIFIG";
};


public class EventListenerList
{
    private List<EventListener > _FixedListeners = new List<EventListener>();
    private List<EventListener > _SceneGraphListeners = new List<EventListener>();

    public EventListenerList()
    {
        this._FixedListeners = new List<EventListener>();
        this._SceneGraphListeners = new List<EventListener>();
    }

    public bool Empty()
    {
        // True only when both lists are empty; the dispatcher then drops the name's entry.
        return (this._SceneGraphListeners.Count <= 0 && !(this._FixedListeners.Count > 0));
    }

    public void AddSceneListener(EventListener listener )
    { 
        _SceneGraphListeners.Add(listener);
    }

    public void AddFixedListener(EventListener listener)
    { 
        _FixedListeners.Add(listener);
    }

    public void ClearSceneGraphListeners()
    {
        this._SceneGraphListeners.Clear();
    }

    public void ClearFixedListeners()
    {
        this._FixedListeners.Clear();
    }

    public List<EventListener > GetFixedListeners()
    {
        // Returns the live list, not a copy: the dispatcher removes from it in place, and
        // DispatchEvent copies it before iterating.
        return this._FixedListeners;
    }

    public List<EventListener > GetSceneGraphListeners()
    {
        return this._SceneGraphListeners;
    }
};


public class EventDispatcher
{
    private Dictionary<string, EventListenerList> _ListenerDic = new Dictionary<string, EventListenerList>();

    public EventDispatcher()
    {
        _ListenerDic = new Dictionary<string,EventListenerList>();
    }

    static private EventDispatcher g_Dispatcher = null;
    /// <summary>
    /// The instance is created on the first call and reused after that.
    /// </summary>
    static public EventDispatcher GetInstance()
    {
        if (g_Dispatcher == null)
        {
            g_Dispatcher = new EventDispatcher();
        }
        return g_Dispatcher;
    }

    //消息
    public void RegisterNetEventListener(string eventName, EventListener.CallBack callBack)
    { 
        // Net listeners go into the scene list like custom ones, and no listener object is
        // returned, so removal is by callback.
        this.AddEventListener(EventListener.Create(eventName, callBack)); 
    }

    /// <summary>
    /// Removes the caller's listener for this name, found by its callback; the other listeners on
    /// the name stay.
    /// </summary>
    public void UnRegisterNetEventListener(string eventName, EventListener.CallBack callBack)
    {
        if (_ListenerDic.ContainsKey(eventName))
        {
            // Delegates compare equal when they name the same method on the same target, so the
            // OnNetBuyFund delegate made in OnDestroy matches the one made in Awake. Only the
            // scene list is searched, and every entry with that callback is removed.
            _ListenerDic[eventName].GetSceneGraphListeners().RemoveAll(listener => listener._onEvent == callBack);
            if (_ListenerDic[eventName].Empty())
            {
                _ListenerDic.Remove(eventName);
            }
        }
    }



    public EventListener RegisterCustomEventListener(string  eventName, EventListener.CallBack callBack)
    {
        EventListener tempListener = EventListener.Create(eventName, callBack);
        this.AddEventListener(tempListener);
        return tempListener;
    }

    public void UnRegisterCustomEventListener(EventListener  listener)
    {
        this.RemoveEventListener(listener);
    }

      
    public EventListener RegisterFixedEventListener(string eventName, EventListener.CallBack callBack)
    {
        EventListener tempListener = EventListener.Create(eventName, callBack);
        this.AddEventListener(tempListener,true); 
        return tempListener;
    }

    public void UnRegisterFixedEventListener(EventListener listener)
    {
        this.RemoveEventListener(listener);
    }


   
    void AddEventListener(EventListener listener , bool bFixed = false  )
    {
        // A listener with a null callback is dropped without error.
        if ( !listener.CheckAvailable() )
        {
            return;
        }

        EventListenerList tempListenerList =  null;
        string tempEventID = listener.getListenerID(); 
        // The list is created on first use of a name; repeated registrations of the same callback
        // are all kept.
        if ( !_ListenerDic.ContainsKey(tempEventID) )
        {
            tempListenerList = new EventListenerList();
            _ListenerDic.Add(tempEventID, tempListenerList );
        }
        tempListenerList = _ListenerDic[tempEventID];

        if (bFixed)
        {
            tempListenerList.AddFixedListener(listener);
        }
        else
        { 
            tempListenerList.AddSceneListener(listener);
        }  
    }

    public void RemoveEventListener( EventListener listener)
    {
        if (listener == null)
        {
            return;
        }

        // Keys are copied first because removing a dictionary entry while enumerating its Keys
        // throws InvalidOperationException. Each name's scene list is tried before its fixed list,
        // and the search goes on through all names.
        bool tempFind = false;
        List<string> tempKey = new List<string>();
        foreach (string id in _ListenerDic.Keys)
        {
            tempKey.Add(id);
        }
        for (int i = 0; i < tempKey.Count; i++)
        {
            EventListenerList tempListenerList = _ListenerDic[tempKey[i]];
            List<EventListener> tempFixedList = tempListenerList.GetFixedListeners();
            List<EventListener> tempSceneList = tempListenerList.GetSceneGraphListeners();
            tempFind = this.RemoveListenerInList(tempSceneList, listener);
            if (!tempFind)
            {
                tempFind = this.RemoveListenerInList(tempFixedList, listener);
            }

            if (tempListenerList.Empty())
            {
                _ListenerDic.Remove(tempKey[i]);
            }
        } 
    }

    public void RemoveAllEventListeners()
    {
        List<string> tempKey = new List<string>();
        foreach (string id in _ListenerDic.Keys)
        {
            tempKey.Add(id);
        } 
        for (int i = 0; i < tempKey.Count; i++)
        {
            // Only scene lists are cleared; a name keeps its entry while it still has fixed
            // listeners.
            _ListenerDic[tempKey[i]].ClearSceneGraphListeners();
            if (_ListenerDic[tempKey[i]].Empty())
            {
                _ListenerDic.Remove(tempKey[i]);
            }
        } 
    }

    bool RemoveListenerInList(List<EventListener > listeners, EventListener listener)  
    {

        if (listeners == null)
        {
            return false;
        }

        for (int i = 0; i < listeners.Count; i++)
        {
            EventListener item = listeners[i];
            // Matching is by hash code; the first match is removed and the scan stops.
            if (item.GetHashCode() == listener.GetHashCode() )
            {
                listeners.RemoveAt(i);
                return true;
            }
        }
        return false; 
    }

    /// <summary>
    /// Fixed listeners run before scene listeners, each in registration order. The loops run on
    /// copies, so a listener that removes itself during dispatch does not skip the next one.
    /// </summary>
    public void DispatchEvent(EventCustom ev)
    {
        string  eventID = ev.GetEventName();

        // An event with no listeners skips straight to the forward.
        if (_ListenerDic.ContainsKey(eventID))
        {
            EventListenerList listenerList =  this._ListenerDic[eventID];
            List<EventListener > fixedListeners = new List<EventListener>(listenerList.GetFixedListeners());
            List<EventListener > nodeListeners = new List<EventListener>(listenerList.GetSceneGraphListeners());

            //fixedlistener 
            for (int i = 0; i < fixedListeners.Count; i++)
            {
                fixedListeners[i]._onEvent(ev);
            }

            //scene graph listener
            for (int i = 0; i < nodeListeners.Count; i++)
            {
                nodeListeners[i]._onEvent(ev);
            }  
        }

        // The forward runs for every event, after the local listeners; if a callback throws, the
        // later callbacks and the forward do not run.
        AppFacade.Instance.SendMessageCommand("DispatchMessage", ev);
    }
};
