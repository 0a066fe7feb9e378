/*
 * Holds one loading step: a callback that starts it and a Finish flag that is set when it
 * completes. DataLoadController queues these and advances when the front one is finished.
 */
using UnityEngine;

public class LoadingRequest
{
    public delegate void LoadDataAction();

    bool m_bFinish = false;

    public bool Finish
    {
        get { return m_bFinish; }
        set { m_bFinish = value; }
    }

    private LoadDataAction m_CallBack;//当前数据 解析执行请求回调后执行的方法

    string m_ActionName = string.Empty;//当前执行的请求

    public string ActionName
    {
        get { return m_ActionName; }
        set { m_ActionName = value; }
    }
    
    //为当前执行方法传值  ，然会true，完成和false 未完成，  传值数据方法func
    public static LoadingRequest Create(string actionName, LoadDataAction func, bool finish = false)
    {
        LoadingRequest loadingRequest = new LoadingRequest();
        // init always returns true, so Create never returns null.
        if (loadingRequest != null && loadingRequest.init(actionName, func, finish))
        {
            return loadingRequest;
        }      
        return null;
    }


    public bool init(string actionName, LoadDataAction func, bool finish)
    {
        m_bFinish = finish;
        m_CallBack = func;
        m_ActionName = actionName;
        return true;
    }

    public void OnLoadingFunc()
    {
        // A step created with a null callback does nothing when started and must be marked
        // finished from outside.
        if (m_CallBack != null)
        {
            m_CallBack();
        }
    }
}
