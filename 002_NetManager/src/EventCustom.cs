/*
 * Event payload made of a name plus four typed dictionaries, so a bool, an int, a float and a
 * string may share one key. Setters add entries and getters fall back to a default, which is how
 * handlers read ErrCode.
 */
using System.Collections.Generic;

public class EventCustom
{
    private string _eventName = null;

    private Dictionary<string, bool > _boolDic = new Dictionary<string, bool >();
    private Dictionary<string, int> _intDic = new Dictionary<string, int>();
    private Dictionary<string, float> _floatDic = new Dictionary<string, float>();
    private Dictionary<string, string> _stringDic = new Dictionary<string, string>();

    public EventCustom(string eventName)
    {
        this._eventName = eventName;
    }

    public string GetEventName()
    {
        return this._eventName;
    }

    public void SetBool( string name,bool  value)
    {
        // Dictionary.Add throws ArgumentException if this key was already set with this type, so
        // each value can be set only once per event.
        this._boolDic.Add(name, value);
    }

    public void SetInt(string name, int value)
    {
        this._intDic.Add(name, value);
    } 

    public void SetFloat(string name, float value)
    {
        this._floatDic.Add(name, value);
    } 

    public void SetString(string name, string value)
    {
        this._stringDic.Add(name, value);
    }

    public bool GetBool(string name)
    {
        // A missing key reads as false; GetInt gives 0, GetFloat 0 and GetString an empty string,
        // so absence can't be told from a stored default.
        if (this._boolDic.ContainsKey(name))
        {
            return this._boolDic[name];
        }
        return false;
    }

    public int GetInt(string name)
    {
        if (this._intDic.ContainsKey(name))
        {
            return this._intDic[name];
        }
        return 0;
    }

    public float GetFloat(string name)
    {
        if (this._floatDic.ContainsKey(name))
        {
            return this._floatDic[name];
        }
        return 0.0f;
    }

    public string GetString(string name)
    {
        if (this._stringDic.ContainsKey(name))
        {
            return this._stringDic[name];
        }

        return string.Empty;
    }

};
