/*
 * ThreadEvent pairs a string key with a list of untyped parameters that starts empty.
 */
using System.Collections.Generic;

public class ThreadEvent
{
    public string Key;
    public List<object> evParams = new List<object>();
}
