/*
 * Drives a screen of mode buttons (endless, arena, boss and others) laid out in a UIGrid inside a
 * horizontally sliding panel. The left and right buttons move a page index between 0 and MaxIndex.
 * They tween m_moveObj to x = -index * 330 and block UI-layer input until EndMoveFuc restores it.
 * Button handlers jump to scenes or send network requests. The replies arrive through
 * EventDispatcher listeners registered in Awake and removed in OnDestroy. instince points to the
 * most recently awakened instance.
 */
using System;
using UnityEngine;
public class InstancePVP : MonoBehaviour {
    public static InstancePVP instince = null;

    TweenPosition Tpos;

    public GameObject mBtnLeft;
    public GameObject mBtnRight;
	public GameObject m_moveObj;
	public GameObject mBtnEndless; //挑战极限按钮
	public GameObject mBtnPVP; //竞技场按钮
    public GameObject mBtnBoss;    // Boss
    public GameObject mBtnAncientBattle;
    public UIGrid mGrid;
    int GuideMark;

	int _index;
    int MaxIndex = 2;

    private void Awake()
    {
        instince = this;
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getEndlessData", OnNetShowInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getBossData", OnNetShowInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getArenaData", OnNetShowInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.getArenaShopData", OnNetShopInfo);
    }
    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getEndlessData", OnNetShowInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getBossData", OnNetShowInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getArenaData", OnNetShowInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.getArenaShopData", OnNetShopInfo);
    }
    void Start()
    {
        Tpos = m_moveObj.GetComponent<TweenPosition>();//获取组件
        // The screen starts on page 0, so the left button starts disabled; RefreshBtnEnable below
        // then sets both buttons.
        mBtnLeft.GetComponent<UIButton>().isEnabled = false;
        _index = 0;
        // Visibility for systems 9, 10 and 11 is set before Reposition, so the grid is laid out
        // after these changes.
        mBtnEndless.SetActive(PublicTools.IsSystemVisable(9));
        mBtnPVP.SetActive(PublicTools.IsSystemVisable(10));
        mBtnBoss.SetActive(PublicTools.IsSystemVisable(11));
        mGrid.Reposition();
        // The page count comes from the grid's child list minus 3. Example: 5 children give pages
        // 0 to 2.
        MaxIndex = mGrid.GetChildList().Count - 3;

        RefreshBtnEnable();
    }

	public void OnReturnButton()
	{

        NetManager.VersionReq.SendRequestVersionWithScene();
	}

	public void LeftButClick()
	{
		//是减几
		_index = Mathf.Max(0, _index - 1);
		TweenPlay(false);
	}
	public void RightButClick()
	{
		//是加几
		_index = Mathf.Min(MaxIndex, _index + 1);
		TweenPlay(true);
	}

    void OnNetShowInfo(EventCustom ev)
    {
        // In these replies -1 means success; any other code is shown in an error box and handling
        // stops.
        int ErrCode = ev.GetInt("ErrCode");
        if(ErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(ErrCode);
            return;
        }

        // The endless, boss and arena data replies all share this handler. On success it returns
        // to the current battle's LastScene. With no current battle, nothing happens.
        Battle battle = FightDataManager.Instance().CurrentBattle;
        if (battle != null)
        {
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(battle.LastScene);
        }
    }

    public void OnBossButton()
    {
        // The jump to scene 110 happens only when the system 11 check passes.
        if (PublicTools.IsSystemOpenWithBox(11))
        {
            TaskSceneJump.GetInstance().JumpScene(110);
        }
    }

    public void OnEndlessModeButton()
    {
        if (PublicTools.IsSystemOpenWithBox(9))
        {
            TaskSceneJump.GetInstance().JumpScene(109);
        }
    }

	public void OnArenaButton()
	{    
        // Unlike the boss and endless buttons, this jump has no system-open check.
        TaskSceneJump.GetInstance().JumpScene(106);
	}

    public void OnFightButton()
    {
        // Even when the system 12 check passes, only a message box with fixed text appears.
        if (PublicTools.IsSystemOpenWithBox(12))
        {
            ManagerHelper.GetControlManager().CreateCtrl("Shared", "MessageBox", "敬请期待");
        }
    }

    public void OnTrackPVPAniButton()
    {
        ManagerHelper.GetControlManager().CreateCtrl("Shared", "MessageBox", "敬请期待");
        return;
    }

    public void CloseSceneObj(int index)
    {
        // Hides the index-th child under m_moveObj's first child; an index out of range makes
        // GetChild throw.
        m_moveObj.transform.GetChild(0).GetChild(index).gameObject.SetActive(false);
    }

    void OnNetShopInfo(EventCustom ev)
    {
        int ErrCode = ev.GetInt("ErrCode");
        if (ErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(ErrCode);
            return;
        }
        string needTime = string.Empty;
        // Formats the arena shop countdown in seconds as days, hours and minutes, dropping
        // seconds. Example: 93784 s gives 1天2时3分. The text is passed to the ArenaShop control.
        TimeSpan span = TimeSpan.FromSeconds(ManagerHelper.GetGameDataManager().GetArenaShopLocal().countdown);
        needTime = Convert.ToString(span.Days) + "天" + Convert.ToString(span.Hours) + "时" + Convert.ToString(span.Minutes) + "分";
        ManagerHelper.GetControlManager().CreateCtrl("Arena", "ArenaShop", needTime);//创建UI界面
    }

    public void OnClickArenaShop()
    {
        // The shop UI opens only when the reply reaches OnNetShopInfo.
        NetManager.PVPDataReq.SendRequestPvpShop(0);
    }

    public void RefreshBtnEnable()
    {
        // At MaxIndex, right is off and left is on unless MaxIndex is also 0 (a single page). At
        // 0, left is off and right is on only when another page exists. Otherwise both are on.
        // Example: with MaxIndex 2, index 1 enables both.
        if(_index == MaxIndex)
        {
            mBtnRight.GetComponent<UIButton>().isEnabled = false;
            mBtnLeft.GetComponent<UIButton>().isEnabled = _index == 0 ? false : true;
        }
        else if(_index == 0)
        {
            mBtnLeft.GetComponent<UIButton>().isEnabled = false;
            mBtnRight.GetComponent<UIButton>().isEnabled = MaxIndex == 0 ? false : true;
        }
        else
        {
            mBtnLeft.GetComponent<UIButton>().isEnabled = true;
            mBtnRight.GetComponent<UIButton>().isEnabled = true;
        }
    }

	public void TweenPlay(bool plus)
	{
		Tpos.from = m_moveObj.transform.localPosition;
		float tempfrom = m_moveObj.transform.localPosition.x;

        // Buttons are refreshed before the tween starts, so they reflect the new index
        // immediately.
        RefreshBtnEnable();

		// Each page is 330 units; index 2 targets x = -660.
		Tpos.to = new Vector3((float)-_index * 330, 0, 0);

		// The mask leaves out the UI layer, so clicks are ignored during the slide. EndMoveFuc
		// sets the mask back to the UI layer only.
		UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = ~(1 << LayerMask.NameToLayer("UI"));

		Tpos.enabled = true;
		// Restarts the tween from the current position stored in from just above.
		Tpos.ResetToBeginning();
	}
	public void EndMoveFuc()
    {
		UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = (1 << LayerMask.NameToLayer("UI"));
	}
}
