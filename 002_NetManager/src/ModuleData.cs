/*
 * Keeps one value, or one list, that callers read and replace either through the Value property or
 * through GetValue and SetValue; both routes use the same backing field, so they can be mixed
 * freely.
 */
using System.Collections.Generic;

public class ModuleData<T>
{
    T mValue = default(T);

    public T Value
    {
        set
        {
            mValue = value;
        }
        get { return mValue; }
    }

    public T GetValue()
    {
        return mValue;
    }
    public void SetValue(T value)
    {
        mValue = value;
    }
}

public class ModuleDataList<T>
{
    List<T> mValue;
    public List<T> Value
    {
        set
        {
            mValue = value;
        }
        get
        {
            return mValue;
        }
    }
    public List<T> GetValue()
    {
        return mValue;
    }
    public void SetValue(List<T> value)
    {
        mValue = value;
    }


    /// <summary>
    /// An index at or past Count returns default(T) instead of throwing; for example, index 3 on a
    /// three-item list gives default(T).
    /// </summary>
    public T GetValueByIndex(int index)
    {
        if (index >= mValue.Count)
        {
            return default(T);
        }
        return mValue[index];
    }

}
