/// <summary>
/// Pairs an event name (_listenerID) with a callback (_onEvent), which the dispatcher files under
/// that name and invokes directly. Create and clone always return a new object, even when the
/// callback is null. CheckAvailable then returns false, and the dispatcher refuses to add that
/// listener. A clone is a distinct object with the same name and callback.
/// </summary>
public class EventListener
{
    public  delegate void CallBack(EventCustom ev);
    public CallBack _onEvent = null;

    protected string _listenerID = string.Empty;

    public static EventListener Create( string  eventName ,  CallBack callBack )
    {
        EventListener tempLis = new EventListener();
        if (tempLis != null && tempLis.init(eventName, callBack))
        {
            
        } 
        return tempLis;
    }

    bool init(string eventName ,  CallBack callBack)
    {
        bool tempBool = false;
        this._listenerID = eventName;
        this._onEvent = callBack;

        CallBack tempCallBack = ( EventCustom ev  ) =>
        {

            if (this._onEvent != null)
            {
                this._onEvent(ev);
            }
        }; 

        if (tempCallBack != null)
        {
            tempBool = true;
        } 

        return tempBool;
    }

    public bool CheckAvailable()
    {
        return ( this._onEvent != null); 
    }

    public EventListener clone()
    {
        EventListener tempLis = new EventListener();
        if (tempLis != null && tempLis.init(this._listenerID, this._onEvent))
        {
            
        } 
        return tempLis;
    }

    public string  getListenerID()
    {
        return this._listenerID;
    }
};
