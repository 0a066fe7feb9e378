using System;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_5
public class SoldierCard : MonoBehaviour
{
	/// <summary>
	/// 士兵卡片模式。
	/// </summary>
	public enum Mode
	{
		Normal = 0,
		Sell = 1,
	}

	public UISprite roleImage;
	public UILabel roleName;
	public UILabel levelLabel;
	public UILabel consumeLabel;
	public UISprite starTag;
	public StarLevelController m_starSprite;
    public UISprite spType;
    public GameObject useTag;
    public UISprite tag;
    public GameObject sellMask;
    public UISprite m_background;
    public UISprite m_headBackground;
    public UISprite m_nameBackground;
	private Mode curMode;
	private PlayerSoldier soldierData;
	private bool sellMark = false;
    

	// 回调接口。
	private ISoldierCard iSoldierCard;

	// 操作方式。
    private DragOperate dragOperate;

	private bool isDragging; // 是否正在拖动。

	public static SoldierCard Create(GameObject parent, PlayerSoldier pSoldier)
	{
		if (pSoldier == null)
		{
			return null;
		}

		GameObject go = ManagerHelper.GetResManager().GetSharedGameObject("SoldierCard");
		GameObject soldierCard = PublicTools.NewGameObject(go, Vector3.zero, parent);
		soldierCard.name = pSoldier.keyId.ToString();
		soldierCard.layer = parent.layer;

		SoldierCard card = soldierCard.GetComponent<SoldierCard>();
		card.UpdateSoldier(pSoldier);

		return card;
	}

	void Awake()
	{
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.lockSoldier", OnNetSoldierLock);
	}

	void OnDestroy()
	{
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.lockSoldier", OnNetSoldierLock);
	}
	
	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// 获取士兵卡片上的士兵信息。
	/// </summary>
	/// <returns>士兵基础信息。</returns>
	public PlayerSoldier GetSoldier ()
	{
		return soldierData;
	}

	/// <summary>
	/// 获取该士兵卡片是否有被标记。
	/// </summary>
	/// <returns>该卡片是否有被标记出售。</returns>
	public bool GetSellMark ()
	{
		return sellMark;
	}

	// 点击卡片。
	public void OnClick()
	{
		if (soldierData == null)
		{
			return;
		}
		if (iSoldierCard == null)
		{
			return;
		}

		if (curMode == Mode.Normal)
		{
			iSoldierCard.ShowSoldierCardInfo(soldierData);
		}
		else if (curMode == Mode.Sell)
		{
			if (soldierData.locked == 1 || soldierData.locked == 2)
			{
				return;
			}
			if (sellMark)
			{
				iSoldierCard.RemoveFromSellList(this);
			}
			else
			{
				iSoldierCard.AddToSellList(this);
			}
		}
	}

	public enum DragOperate
	{
		None = 0,
		Scroll = 1,
		Drag = 2,
	} 
	// 按下卡片。
	public void OnPress(bool state)
	{
		if (curMode == Mode.Sell)
		{
			return;
		}
        //每次按下或者释放操作方式重置
        dragOperate = DragOperate.None;
		if (!state)
		{
			UISpriteCursor.Clear();
			if(UICamera.hoveredObject == null || UICamera.hoveredObject.tag.Equals("RoleObject") == false)
			{
				if (iSoldierCard != null)
				{
					iSoldierCard.CancelDragSoldierCard(soldierData);
				}
			}
			if (isDragging)
			{
                //点击音效
                transform.GetComponent<UIPlaySound>().Play();
                isDragging = false;
			}
            //启用UIDragScrollView
            GetComponent<UIDragScrollView>().enabled = true;
        }
	}

	// 拖动卡片。
	public void OnDrag(Vector2 delta)
	{
		if (curMode == Mode.Sell)
		{
			return;
		}
		if (soldierData == null)
		{
			return;
		}
             //归宿默认方式
        if (dragOperate == DragOperate.None)
        {
            bool canDrag = false;
            if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
            {
                canDrag = true;
            }
            else
            {
                canDrag = false;
            }
            if (GuideHelpManager.GetInstance().currentId != 0)
            {
                canDrag = true;
            }
            if (!IsUsed() && canDrag)
            {

                //操作方式为drag，禁用UIDragScrollView
                dragOperate = DragOperate.Drag;
                GetComponent<UIDragScrollView>().enabled = false;
                if (iSoldierCard != null)
                {
                    //ClickNotification.BasedOnDelta 允许鼠标按下或者触摸后出发delta
                    UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
                    iSoldierCard.StartDragSoldierCard(soldierData);
                }
                transform.GetComponent<UIPlaySound>().Play();
                isDragging = true;
            }
            else
            {
                //操作方式为scroll，启用UIDragScrollView
                dragOperate = DragOperate.Scroll;
            }
        }
    }


	// 放置士兵到阵容中。
	public void OnDrop(GameObject obj)
	{
		if (curMode == Mode.Sell)
		{
			return;
		}
		if (iSoldierCard != null)
		{
			iSoldierCard.DropDraggingSoldier(soldierData);
		}
	}

	/// <summary>
	/// 更新卡片上显示的士兵数据。
	/// </summary>
	/// <param name="pSoldier">要显示的士兵数据。</param>
	public void UpdateSoldier(PlayerSoldier pSoldier)//
	{
		soldierData = pSoldier;
		if (pSoldier == null)
		{
			return;
		}

        roleImage.spriteName = PublicTools.GetSoldierHeadName(pSoldier.GetModelData().Skl, pSoldier.GetModelData().Grade);
        roleImage.MakePixelPerfect();
        roleName.text = pSoldier.GetBaseData().Name;
        levelLabel.text = pSoldier.lv.ToString() + "[ACD3F4]/" + pSoldier.maxLv.ToString() + "[-]";
        consumeLabel.text = pSoldier.Food.ToString(); //士兵卡片粮食消耗
        useTag.SetActive(pSoldier.mark == 1 || pSoldier.mark == 2);
        UpdateTag();
        UpdateStars(pSoldier.evolve);
        m_background.spriteName = SetBackgrounDynamic(pSoldier.star);
        m_headBackground.spriteName = SetHeadBackgroundDynamic(pSoldier.star);
        m_nameBackground.spriteName = SetSoldierNameBackgroundDynamic(pSoldier.star);
        spType.spriteName = "Fight_leixing"+soldierData.GetModelData().Type;
    }

    //换背景
    private string SetBackgrounDynamic(int star)
    {
        return "Barrack_di_0" + star;
    }
    //换头像框
    private string SetHeadBackgroundDynamic(int star)
    {
        return "Public_head_kuang_0" + star;
    }
    //换名字背景
    private string SetSoldierNameBackgroundDynamic(int star)
    {
        return "Barrack_mdi_0" + star;
    }
    //根据Star 设置 背景 头像框 名字 图片
    private string GetSpriteNameByStarLv(List<string> list, int star)
    {
        if (star <= 3)
        {
            return list[0];
        }
        if (star <= 5)
        {
            return list[1];
        }
        if (star <= 7)
        {
            return list[2];
        }
        if (star == 8)
        {
            return list[3];
        }
        return string.Empty;
    }
	/// <summary>
	/// 设置士兵卡片接口。
	/// </summary>
	/// <param name="iSoldierCard">Interface to set.</param>
	public void SetInterface(ISoldierCard iSoldierCard)
	{
		this.iSoldierCard = iSoldierCard;
	}

	/// <summary>
	/// 切换模式。
	/// </summary>
	/// <param name="mode">Mode to switch to.</param>
	public void SwitchMode(Mode mode)
	{
		curMode = mode;
		sellMask.SetActive(curMode == Mode.Sell);
		if (mode == Mode.Normal)
		{
			sellMark = false;
		}
		UpdateTag();
	}

	/// <summary>
	/// 设置出售标记状态。
	/// </summary>
	/// <param name="sellMark">Sell mark to set.</param>
	public void SetSellTag(bool sellMark)
	{
		this.sellMark = sellMark;
		UpdateTag();
	}
    //设置使用中状态
    public void SetUseTag(bool isUsed)
    {
        if(isUsed)
        {
            useTag.SetActive(true);
        }
        else
        {
            useTag.SetActive(false);
        }
    }

	public bool IsUsed()
	{
		return useTag.activeInHierarchy;
	}

	void UpdateStars(int star)
	{
		m_starSprite.SetTeamLevel(star,true);
	}

	public void UpdateTag()
	{
		if (soldierData == null)
		{
			return;
		}
		if (curMode == Mode.Normal)
		{
			if (soldierData.locked == 1 || soldierData.locked == 2)
			{
				tag.spriteName = "Barrack_lock_01";
			}
			else
			{
				tag.spriteName = "Barrack_lock_02";
			}
		}
		else
		{
			if (soldierData.locked == 1 || soldierData.locked == 2)
			{
				tag.spriteName = "Barrack_lock_03";
			}
			else
			{
				if (sellMark)
				{
					tag.spriteName = "Barrack_duigou_01";
				}
				else
				{
					tag.spriteName = "Barrack_duigou_02";
				}
			}
		}
	}

	private void OnNetSoldierLock(EventCustom ev)
	{
		int errCode = ev.GetInt("ErrCode");
		if (errCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox(errCode);
			return;
		}

		UpdateTag();
	}
}
#endif
