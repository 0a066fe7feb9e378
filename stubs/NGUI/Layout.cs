// Stand-in for NGUI 3.x layout and scrolling: UIGrid lays its active children out in a row (in the
// game's order when it sorts them), UIWrapContent hands each child its index, panels and scroll
// views keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Sorting { None, Custom }

    public Sorting sorting;
    public float cellWidth = 200f;
    public Comparison<Transform> onCustomSort;

    void Start()
    {
        Reposition();
    }

    /// <summary>The children that take part in the layout, in layout order.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf) list.Add(child);
        }
        if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
        return list;
    }

    public void AddChild(Transform trans)
    {
        trans.parent = transform;
        Reposition();
    }

    public bool RemoveChild(Transform trans)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(trans)) return false;
        Place(list);
        return true;
    }

    public void Reposition()
    {
        Place(GetChildList());
    }

    /// <summary>
    /// Children sit in one row at x = i·cellWidth; NGUI's grid also uses cell height, items per
    /// line and pivot, which this stub lacks.
    /// </summary>
    void Place(List<Transform> list)
    {
        for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(i * cellWidth, 0f, 0f);
    }
}

public class UIPanel : UIRect
{
    public enum ClipMethod { None }

    public delegate void OnClippingMoved(UIPanel panel);

    public ClipMethod clipping;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 300f);
    public OnClippingMoved onClipMove;

    public Vector2 GetViewSize()
    {
        return new Vector2(baseClipRegion.z, baseClipRegion.w);
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Vertical;
    public Vector3 currentMomentum;
    public OnDragNotification onDragFinished;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public bool canMoveHorizontally { get { return movement == Movement.Horizontal; } }
    public bool canMoveVertically { get { return movement == Movement.Vertical; } }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
            if (p.onClipMove != null) p.onClipMove(p);
        }
    }

    /// <summary>
    /// The body is empty, so nothing moves here, while NGUI's scroll view turns the delta into
    /// momentum.
    /// </summary>
    public void Scroll(float delta) { }
    /// <summary>
    /// Only the momentum is cleared here; NGUI also moves the content back to its starting
    /// position.
    /// </summary>
    public void ResetPosition() { currentMomentum = Vector3.zero; }
    public void DisableSpring() { SpringPanel sp = GetComponent<SpringPanel>(); if (sp != null) sp.enabled = false; }
}

/// <summary>Lays its children out one itemSize apart and hands each its index (0, -1, -2, ... downwards).</summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;

    bool Horizontal
    {
        get
        {
            UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
            return sv != null && sv.movement == UIScrollView.Movement.Horizontal;
        }
    }

    void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
    }

    public void SortBasedOnScrollMovement()
    {
        int i = 0;
        bool horizontal = Horizontal;
        foreach (Transform child in transform)
        {
            child.localPosition = horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            i++;
        }
    }

    public void WrapContent()
    {
        bool horizontal = Horizontal;
        int i = 0;
        foreach (Transform child in transform)
        {
            int realIndex = Mathf.RoundToInt((horizontal ? child.localPosition.x : child.localPosition.y) / itemSize);
            if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
            {
                if (onInitializeItem != null) onInitializeItem(child.gameObject, i, realIndex);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
            i++;
        }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    /// <summary>
    /// The body is empty, so nothing is centred, while NGUI springs the panel onto the target.
    /// </summary>
    public void CenterOn(Transform target)
    {
    }
}

public class UIDragScrollView : MonoBehaviour { }

/// <summary>Moves its object to the target on the next frame.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    public delegate void OnFinished();
    public OnFinished onFinished;

    /// <summary>
    /// The move finishes in a single frame here, while NGUI eases toward the target at the given
    /// strength over several frames.
    /// </summary>
    void Update()
    {
        transform.localPosition = target;
        enabled = false;
        if (onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
