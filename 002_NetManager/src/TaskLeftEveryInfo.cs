/*
 * Draws one left-list entry for an activity event: its new mark, a highlighted or plain
 * background, and numbered icon and word sprites. Refresh hides the entry, stores the event and
 * redraws it. A click hides the mark and asks the controller to show that event's group.
 */
using UnityEngine;

public class TaskLeftEveryInfo : MonoBehaviour
{
    public UISprite m_leftIcon       = null;
    public UISprite m_rightIcon      = null;
    public UISprite m_BackIcon       = null;
    public UISprite m_NewIcon        = null;

    private ActivityEventData m_ActivityData = null;
    public ActivityEventData getQuest        { get { return m_ActivityData; } }

    public   void Init(){}
    private  void Reset(){this.gameObject.SetActive(false);}
    public void Refresh(ActivityEventData qt)
    {
        Reset();
        m_ActivityData = qt;
        UpdateInfo();
    }
	
    void UpdateInfo()
    {
        // A null event leaves the entry hidden, because Refresh hid it first.
        if (m_ActivityData == null)
        {
            return;
        }
        if (m_ActivityData.IsShowNew)
        {
            m_NewIcon.gameObject.SetActive(true);
        }
        else
        {
            m_NewIcon.gameObject.SetActive(false);
        }
        this.transform.FindChild("Node").gameObject.SetActive(true);
        this.gameObject.SetActive(true);
        //背景
        if (m_ActivityData.MGroup != TaskActivityController.instance.currentGroupId)
        {
            m_BackIcon.spriteName = "Activity_Key1";
        }
        else
        {
            m_BackIcon.spriteName = "Activity_Key2";
        }

        //图
        dealWithLeft(m_ActivityData.Icon);
        //字
        dealWithRight(m_ActivityData.WordIcon);
    }

    //左边，主题图片部分,从1开始
    void dealWithLeft(int icon)
    {
        //左
        m_leftIcon.spriteName = "Activity_tubiao" + icon;
        // Resizes the sprite to the new image's own size, since the icons need not share one size.
        m_leftIcon.MakePixelPerfect();
    }

    //右边，文字部分,从1开始
    void dealWithRight(int icon)
    {
        //右
        m_rightIcon.spriteName = "Activity_zi" + icon;
    }

    public void OnClick()
    {
        m_NewIcon.gameObject.SetActive(false);
        // Passing true also refreshes the right list's position.
        TaskActivityController.instance.OnClickWhichOneParent(m_ActivityData.MGroup, true);
    }

}
