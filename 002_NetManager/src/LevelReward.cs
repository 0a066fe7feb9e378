/*
 * One fund reward row, bound to its FundReward through SetFundReward before Start. Start fills the
 * Count and Desc labels. If the player's fund record already lists this PType and level, Start
 * also swaps the Get button for the claimed stamp. A click on an unclaimed row checks the fund
 * flag, player type and player level. If they pass, it records the level on Fund.Instance and
 * forwards the claim; Fund's reply handler then stamps the row.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelReward : MonoBehaviour
{
    public FundReward m_fundReward = null;
    public GameObject m_GetButton;
    public GameObject m_GettedStamp;


    void Awake()
    {
    }

    void OnDestroy()
    {
    }

    // Use this for initialization
    void Start()
    {
        SetRewardInfo();
        SetLvRewardCardState();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnNetPlayerFundData(EventCustom ec)
    {
        int iResult = ec.GetInt("ErrCode");
        if (iResult != (int)eErrorCode.SUCCESS)
        {
            UIMessageBox.ShowErrorCodeBox(iResult);
            return;
        }
    }

    void SetLvRewardCardState()
    {
        // Only hides the button; an unclaimed row keeps the prefab's own button and stamp state.
        if (HasGet())
        {
            m_GetButton.SetActive(false);
            m_GettedStamp.SetActive(true);
        }
    }

    private bool HasGet()
    {
        List<PlayerFund> funds = PlayerDataManager.GetInstance().fundData.playerFund;
        for (int i = 0; i < funds.Count; i++)
        {
            // Claimed means some PlayerFund entry has this row's pType and level.
            if (funds[i].pType == m_fundReward.PType 
                && funds[i].level == m_fundReward.Level)
            {
                return true;
            }
        }
        return false;
    }

    private void RequestGetLvReward()
    {
        int pType = m_fundReward.PType;
        int level = m_fundReward.Level;
        if (IsConditionAllow(m_fundReward))
        {
            // fundLevel must be set before the request, because the reply handler picks the row to
            // stamp by it. Fund.Instance must exist here, or this line throws
            // NullReferenceException.
            Fund.Instance.fundLevel = m_fundReward.Level;
            new Fund().RequestGetLvReward(pType, level);
        }
       
    }

    /// <summary>
    /// Checks run in order (fund bought, then type, then level), and the first failure shows its
    /// message. For example, flag 1 with player Type 1 and PType 2 shows condition_allow2 and
    /// returns false.
    /// </summary>
    private bool IsConditionAllow(FundReward fr)
    {
        int playerLevel = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;
        int playerType = ManagerHelper.GetGameDataManager().GetPlayerInfo().Type;
  
        if (PlayerDataManager.GetInstance().fundData.flag == 1)
        {
            if (playerType >= fr.PType)
            {
                if (playerLevel >= fr.Level)
                {
                    return true;
                }
                else
                {
                    UIMessageBox.ShowInfoBox("@Activity_LevelReward_condition_allow1");
                }
            } else
            {
                UIMessageBox.ShowInfoBox("@Activity_LevelReward_condition_allow2");
            }
        } else
        {
            UIMessageBox.ShowInfoBox("@Activity_LevelReward_condition_allow3");
        }
        return false;
    }

    private void SetRewardInfo()
    {
        // ItemNum 50 shows "50x"; Desc is the localized text formatted with the row's level.
        transform.FindChild("Count").GetComponent<UILabel>().text = m_fundReward.ItemNum + "x";
        Debug.Log(Localization.Get("Activity_LevelReward_reward_info"));
        transform.Find("Desc").GetComponent<UILabel>().text = Localization.Format("Activity_LevelReward_reward_info", m_fundReward.Level);
    }

    public void OnGetButtonClick()
    {
        if (!HasGet())
        {
            RequestGetLvReward();
        }
    }

    public void SetFundReward(FundReward fundReward)
    {
        m_fundReward = fundReward;
    }
}
