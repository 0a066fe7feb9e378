/*
 * Builds the battle settlement screen. Awake publishes the instance. Start reads the stored battle
 * result, chooses the win, lose or other settle prefab, places it under m_BattleSettle on that
 * object's layer, and adds a matching background. ShowSettleLottery shows the lottery view, gives
 * it the battle and reward plus a confirm callback, and then dispatches a GuidePanel event that
 * names the lottery panel.
 */
using System;
using UnityEngine;

//战斗结算控制器
public class BattleSettleController : MonoBehaviour
{


    /// <summary>
    /// Set in Awake, so Instance is null before any controller has woken up.
    /// </summary>
    private static BattleSettleController g_Instance = null;
    public static BattleSettleController Instance
    {
        get { return g_Instance; }
    }

    public GameObject m_Background; //结算背景
    public GameObject m_BattleSettle;//结算对象
    public BattleSettleLotteryView m_LotteryView;

    void Awake()
    {
        g_Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        GameObject prefab = null;
        BattleResult res = PlayerDataManager.GetInstance().BattleResult.Value;
        // A result that is null or not of type Battle gets the generic settle prefab.
        if (res != null && res.Type == BattleType.Battle)
        {
            if (res.IsWin == 1) //是否胜利
            {
                prefab = GetLuaBehaviour.LuaInstance.GetGameObject("WinSettle");
            }
            else
            {
                prefab = GetLuaBehaviour.LuaInstance.GetGameObject("LoseSettle");
            }
        }
        else
        {
            prefab = GetLuaBehaviour.LuaInstance.GetGameObject("OtherSettle");
        }

        GameObject obj= PublicTools.NewGameObject(prefab, Vector3.zero, m_BattleSettle);
        // Strips any "(Clone)" suffix so the object's name matches the prefab name.
        obj.name = obj.name.Replace("(Clone)", string.Empty);
        obj.layer = m_BattleSettle.layer;

        // The win background needs a result with IsWin == 1. A loss, a null result and any other
        // case get the second background.
        string bgName = (res != null && res.IsWin == 1) ? "Fight_background_03" : "Fight_background_04";
        NGUITools.AddChild(m_Background, GetLuaBehaviour.LuaInstance.GetGameObject(bgName));
    }

    public void ShowSettleLottery(int battleId, CommonItem item,Action func)
    {
        m_LotteryView.gameObject.SetActive(true);
        m_LotteryView.Init(battleId, item);
		// The view calls this callback once, from its confirm button, and then clears it.
		m_LotteryView.confimCallback = func;
        EventCustom ec = new EventCustom(EventDefine.GuidePanel);
        ec.SetString("PanelName", "BattleSettle_Lottery");
        EventDispatcher.GetInstance().DispatchEvent(ec);
    }
}
