/*
 * Lets Lua scripts react to NGUI press, drag and drop events on the GameObject this component sits
 * on. Lua stores a callback through an Add* method. NGUI then sends its message to the matching
 * On* handler, which calls the stored function with this GameObject as the first argument and then
 * any event data. The stored functions belong to this component, so it disposes them itself.
 */
using UnityEngine;
using LuaInterface;

/// <summary>
/// Forwards NGUI press, drag and drop messages on this GameObject to Lua callbacks. NGUI finds
/// these handlers by name, so they are still called even though they are protected. Each Add*
/// method keeps one callback per event and releases any earlier one it replaces.
/// </summary>
public class LuaDragBehaviour : MonoBehaviour
{
    LuaFunction luaOnPressFunc;
    LuaFunction luaOnDragFunc;
    LuaFunction luaDragOverFunc;
    LuaFunction luaOnDragOutFunc;
    LuaFunction luaOnDragStartFunc;
    LuaFunction luaOnDragEndFunc;
    LuaFunction luaOnDropFunc;
    /// <summary>
    /// Cached in Awake so every handler can pass the owner object to Lua. It stays null until Awake
    /// has run.
    /// </summary>
    private GameObject go;

    // Use this for initialization
    void Awake() 
    {
        go = gameObject;
    }

    /// <summary>
    /// Disposes every callback that is still held and clears its field, so no Lua function
    /// reference outlives the component. Fields that were never set are skipped.
    /// </summary>
    void OnDestroy() 
    {
        if (luaOnPressFunc != null) {
            luaOnPressFunc.Dispose();
            luaOnPressFunc = null;
        }
        if (luaOnDragFunc != null) {
            luaOnDragFunc.Dispose();
            luaOnDragFunc = null;
        }
        if (luaDragOverFunc != null) {
            luaDragOverFunc.Dispose();
            luaDragOverFunc = null;
        }
        if (luaOnDragOutFunc != null) {
            luaOnDragOutFunc.Dispose();
            luaOnDragOutFunc = null;
        }
        if (luaOnDragStartFunc != null) {
            luaOnDragStartFunc.Dispose();
            luaOnDragStartFunc = null;
        }
        if (luaOnDragEndFunc != null) {
            luaOnDragEndFunc.Dispose();
            luaOnDragEndFunc = null;
        }
        if (luaOnDropFunc != null) {
            luaOnDropFunc.Dispose();
            luaOnDropFunc = null;
        }
    }

    /// <summary>
    /// Passing null disposes the old callback and leaves none. OnPress then only logs.
    /// </summary>
    public void AddPress(LuaFunction luaFunc)
    {
        if (luaOnPressFunc != null) luaOnPressFunc.Dispose();
        luaOnPressFunc = luaFunc;
    }
    public void AddDrag(LuaFunction luaFunc)
    {
        if (luaOnDragFunc != null) luaOnDragFunc.Dispose();
        luaOnDragFunc = luaFunc;
    }
    public void AddDragOver(LuaFunction luaFunc)
    {
        if (luaDragOverFunc != null) luaDragOverFunc.Dispose();
        luaDragOverFunc = luaFunc;
    }
    public void AddDragOut(LuaFunction luaFunc)
    {
        if (luaOnDragOutFunc != null) luaOnDragOutFunc.Dispose();
        luaOnDragOutFunc = luaFunc;
    }
    public void AddDragStart(LuaFunction luaFunc)
    {
        if (luaOnDragStartFunc != null) luaOnDragStartFunc.Dispose();
        luaOnDragStartFunc = luaFunc;
    }
    public void AddDragEnd(LuaFunction luaFunc)
    {
        if (luaOnDragEndFunc != null) luaOnDragEndFunc.Dispose();
        luaOnDragEndFunc = luaFunc;
    }
    public void AddDrop(LuaFunction luaFunc)
    {
        if (luaOnDropFunc != null) luaOnDropFunc.Dispose();
        luaOnDropFunc = luaFunc;
    }

    /// <summary>
    /// NGUI sends true when the press starts and false when it is released. Lua receives (go,
    /// state).
    /// </summary>
    protected void OnPress (bool state) 
    {
        Debug.Log("OnPress:");
        if (luaOnPressFunc != null) {
            luaOnPressFunc.Call(go, state);
        }
    }

    /// <summary>
    /// delta is how far the pointer moved since the last drag message. Lua receives (go, delta).
    /// </summary>
    protected void OnDrag(Vector2 delta)
    {
        Debug.Log("OnDrag:");
        if (luaOnDragFunc != null) {
            luaOnDragFunc.Call(go, delta);
        }
    }

    protected void OnDragOver()
    {
        Debug.Log("OnDragOver:");
        if (luaDragOverFunc != null) {
            luaDragOverFunc.Call(go);
        }
    }

    protected void OnDragOut()
    {
        Debug.Log("OnDragOut:");
        if (luaOnDragOutFunc != null) {
            luaOnDragOutFunc.Call(go);
        }
    }

    protected void OnDragStart()
    {
        Debug.Log("OnDragStart:");
        if (luaOnDragStartFunc != null) {
            luaOnDragStartFunc.Call(go);
        }
    }

    protected void OnDragEnd()
    {
        Debug.Log("OnDragEnd:");
        if (luaOnDragEndFunc != null) {
            luaOnDragEndFunc.Call(go);
        }
    }

    /// <summary>
    /// obj is the object dropped onto this one. It is read for the log before anything else, so it
    /// must not be null.
    /// </summary>
    protected void OnDrop(GameObject obj)
    {
        Debug.Log("OnDrop:" + obj.name);
        if (luaOnDropFunc != null) {
            luaOnDropFunc.Call(go, obj);
        }
    }
}
