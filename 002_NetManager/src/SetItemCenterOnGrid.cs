/*
 * Scrolls the enclosing NGUI view so that this object comes into place, and runs on click. If a
 * parent has an enabled UICenterOnChild, that component does the centering. Otherwise a clipped
 * parent panel is sprung to a position worked out here.
 */
using UnityEngine;
public class SetItemCenterOnGrid : MonoBehaviour 
{
    private static SetItemCenterOnGrid g_Instance = null;
    public static SetItemCenterOnGrid Instance
    {
        get { return g_Instance; }
    } 


    private void Awake()
    {
        g_Instance = this;
    }
    /// <summary>
    /// 在属性动态添加一个改变的时候移动的
    /// </summary>
	public void Refresh() 
    {
        UICenterOnChild centerOnChild = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (centerOnChild != null)
        {
            if (centerOnChild.enabled)
            {
                centerOnChild.CenterOn(transform);
            }
        }
        else if (panel != null && panel.clipping != UIPanel.ClipMethod.None)
        {
            UIScrollView scrollView = panel.GetComponent<UIScrollView>();
            // Negating this object's position in panel space gives the panel offset that puts the
            // object at the panel origin. Any axis the scroll view cannot move keeps the panel's
            // current value.
            Vector3 pos = -panel.cachedTransform.InverseTransformPoint(transform.position);

            if (!scrollView.canMoveHorizontally)
            {
                pos.x = panel.cachedTransform.localPosition.x;
            }
            if (!scrollView.canMoveVertically)
            {
                pos.y = panel.cachedTransform.localPosition.y;
            }
            // The spring starts only when x lies strictly between -2078 and -38, and it uses
            // strength 6. Any other target leaves the panel where it is.
            if (pos.x < -38 && pos.x > -2078)
            {
                SpringPanel.Begin(panel.cachedGameObject, pos, 6f);
            }
        }
	}

    /// <summary>
    /// 当按钮点击的时候调用
    /// </summary>
    public void OnClick()
    {
        Refresh();
    }
}
