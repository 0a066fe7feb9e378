/*
 * Shows one friend offered as battle support, as a selectable card with level, head image and
 * name, and marks friends whose help is still cooling down. Create instantiates the prefab under a
 * parent and fills it through UpdateInfo. Clicking toggles the selection and tells
 * supportSelectCallback only when the card becomes selected. UpdateSupportCompleteNode uses server
 * time to work out whether the one-day wait since surplusTime is still running. If it is, the card
 * shows the hours and minutes left and disables its collider.
 */
using UnityEngine;
using System;

public class FriendSupportBox : MonoBehaviour 
{
	public UISprite background;
    public UISprite light;
    public UITexture headImage;
    public UILabel levelLabel;
    public UILabel nameLabel;
    public UISprite selectTag;
    public UISprite selectTagBg;
    public GameObject completeNode;
    public UILabel surplusHour;
    public UILabel surplusMin;

    private bool selectState;
    private SupportPlayer supportPlayerData;

    public Action<FriendSupportBox> supportSelectCallback = null;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static FriendSupportBox Create(GameObject parent, SupportPlayer player)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("FriendSelectBox");
        GameObject go = PublicTools.NewGameObject(prefab, UnityEngine.Vector3.zero, parent);
        // Takes the parent's layer so the card sits on the same layer as the list that holds it.
        go.layer = parent.layer;
        FriendSupportBox nScript = go.GetComponent<FriendSupportBox>();
        nScript.UpdateInfo(player);
        return nScript;
    }

    public void OnClick()
    {
        SetSelectState(!selectState);
        // Deselecting does not notify the listener.
        if (selectState && supportSelectCallback != null){
            supportSelectCallback(this);
        }
    }

    public SupportPlayer GetSupportPlayer()
    {
        return supportPlayerData;
    }

    public bool GetSelectState()
    {
        return selectState;
    }

    public void SetSelectState(bool state)
    {
        selectState = state;
        UpdateSelectStateShow();
    }

    public void UpdateInfo(SupportPlayer supportPlayer)
    {
        supportPlayerData = supportPlayer;

        levelLabel.text = "Lv." + supportPlayer.level.ToString();
        headImage.mainTexture = PublicTools.GetPlayerHeadImage(supportPlayer.headImage);
        nameLabel.text = supportPlayer.nickName;
        UpdateSupportCompleteNode(supportPlayer.surplusTime, supportPlayer.IsHelpReady, supportPlayer.surCurTime);
        UpdateSelectStateShow();

    }

    void UpdateSelectStateShow()
    {
        selectTag.gameObject.SetActive(selectState);
        light.gameObject.SetActive(selectState);
        if (selectState)
        {
            nameLabel.color = new Color(193f / 255f, 124f / 255f, 49f / 255f);
            selectTagBg.spriteName = "Instance_round_02";
            background.spriteName = "Instance_diban_2";
        }
        else
        {
            nameLabel.color = new Color(26f / 255, 72f / 255, 116f / 255);
            selectTagBg.spriteName = "Instance_round_01";
            background.spriteName = "Instance_diban_1";
        }
    }
    
    DateTime StampToDateTime(string timeStamp)
    {
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10,000,000, turning them into ticks; for
        // example, "90" becomes 900000000 ticks, which is 90 seconds. Both ends of the countdown
        // use the same base, so its local offset cancels out in the subtraction.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dateTimeStart.Add(toNow);
    }

    void UpdateSupportCompleteNode(int surplusTime, int isHelpReady, int curTime)
    {
        int NowTime = (int)PlayerDataManager.GetInstance().GetServerCurrentTime();

        bool Isshow = false;
        int elapsedTime;
        // A zero surplusTime with a nonzero curTime always shows the countdown, with the end time
        // computed from the server long time plus curTime.
        if (surplusTime == 0 && curTime != 0)
        {
            elapsedTime = curTime;
            surplusTime = (int)PlayerDataManager.GetInstance().GetServerLongTime() + curTime;
            Isshow = true;
        }
        else
        {
            // Otherwise the countdown shows only while less than 86400 seconds (one day) have
            // passed since surplusTime.
            elapsedTime = NowTime - surplusTime;
            if ((elapsedTime - 86400) < 0)
            {
                Isshow = true;
            }
            else
            {
                Isshow = false;
            }
        }
        {

            System.DateTime startTime = StampToDateTime(NowTime.ToString());
            System.DateTime endTime = StampToDateTime((surplusTime + 86400).ToString());
            System.DateTime newEndTime = new System.DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, endTime.Second);
            // Time left is surplusTime plus one day, minus now. Example: now 100000 and
            // surplusTime 50000 leave 36400 seconds, shown as 10 hours and 6 minutes.
            TimeSpan ts = newEndTime.Subtract(startTime);
            int hours = ts.Hours;
            int minutes = ts.Minutes;
            if (Isshow)
            {
                completeNode.SetActive(true);
                // A card on cooldown loses its BoxCollider, so it can no longer be clicked. Hiding
                // the node later does not turn the collider back on.
                transform.GetComponent<BoxCollider>().enabled = false;
                surplusHour.text = hours.ToString();
                surplusMin.text = minutes.ToString();
            }
            else
            {
                completeNode.SetActive(false);
            }

        }
    }
}
