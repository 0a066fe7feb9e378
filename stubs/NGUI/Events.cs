// Stand-in for NGUI 3.x input: UICamera delivers a click UICamera-style (OnPress true, OnPress
// false, OnClick sent to the object) and a drag from one object to another (press, drag, drop and
// release) when the objects are active, their layers are in the event mask and their buttons and
// colliders are enabled; UIEventListener keeps the game's delegates; UIButtonMessage
// sends a prefab's click to the method it names, UIEventTrigger to its delegates; EventDelegate
// calls a callback, or a prefab's target method (a tween's onFinished), hidden or not, as NGUI's.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ControlScheme { Touch, Controller }
    public enum ClickNotification { Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public ClickNotification clickNotification = ClickNotification.Always;
    }


    public static readonly List<UICamera> list = new List<UICamera>();
    public static ControlScheme currentScheme = ControlScheme.Touch;
    public static MouseOrTouch currentTouch;
    public static GameObject hoveredObject;

    public LayerMask eventReceiverMask = -1;

    public static Camera mainCamera
    {
        get
        {
            list.RemoveAll(c => c == null);
            return list.Count > 0 ? list[0].GetComponent<Camera>() : null;
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>True when a tap on the object would reach it.</summary>
    public static bool CanClick(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        list.RemoveAll(c => c == null);
        if (list.Count > 0 && (list[0].eventReceiverMask.value & (1 << go.layer)) == 0) return false;
        // GetComponents: a tap looks at what the object carries and adds nothing to a placeholder.
        foreach (UIButton button in go.GetComponents<UIButton>()) if (!button.isEnabled) return false;
        foreach (Collider collider in go.GetComponents<Collider>()) if (!collider.enabled) return false;
        return true;
    }

    /// <summary>A tap on the object: OnPress(true), OnPress(false), OnClick. False when it cannot be tapped.</summary>
    public static bool Click(GameObject go)
    {
        if (!CanClick(go)) return false;
        currentTouch = new MouseOrTouch();
        hoveredObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        return true;
    }

    /// <summary>
    /// A drag as NGUI delivers it: pressed on from, moved up (OnDragStart, OnDrag) and over to
    /// (OnDragOut, OnDragOver), released there: OnDragEnd and OnPress(false) on from, whose release
    /// sees to hovered, then OnDrop(from) on to. False when either cannot be touched.
    /// </summary>
    public static bool Drag(GameObject from, GameObject to)
    {
        if (!CanClick(from) || !CanClick(to)) return false;
        const SendMessageOptions any = SendMessageOptions.DontRequireReceiver;
        currentTouch = new MouseOrTouch();
        hoveredObject = from;
        from.SendMessage("OnPress", true, any);
        from.SendMessage("OnDragStart", null, any);
        from.SendMessage("OnDragOver", from, any);
        from.SendMessage("OnDrag", new Vector2(0f, 100f), any);
        from.SendMessage("OnDragOut", from, any);
        hoveredObject = to;
        to.SendMessage("OnDragOver", from, any);
        to.SendMessage("OnDragOut", from, any);
        from.SendMessage("OnDragEnd", null, any);
        from.SendMessage("OnPress", false, any);
        to.SendMessage("OnDrop", from, any);
        currentTouch = null;
        return true;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>NGUI's UIButtonMessage as a prefab sets it: a click sends functionName, with this object, to target.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (enabled && target != null) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>NGUI's UIEventTrigger as a prefab sets it: a click runs its delegates, whose targets may be hidden.</summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() { EventDelegate.Execute(onClick); }
}

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    /// <summary>A prefab's delegate: the method of that name on the target.</summary>
    public MonoBehaviour target;
    public string methodName;
    readonly Callback m_Callback;

    public EventDelegate(Callback call)
    {
        m_Callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (m_Callback != null) m_Callback();
        else if (target != null) target.GetType().GetMethod(methodName).Invoke(target, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }
}
