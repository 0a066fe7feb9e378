/*
 * Runs the defeat settlement. Awake publishes the instance, then loads the battle result and the
 * copies row for its battle id. Start applies the result's level and exp to the matching team
 * soldiers. It then spawns one SettleSoldier per team soldier, each showing 15% of the stage's
 * arms exp plus any VIP bonus. The buttons switch scenes.
 */
using System.Collections;
using System.Collections.Generic;
using Spine;
using UnityEngine;

//失败结算控制器
public class LoseSettleController : MonoBehaviour
{
    public UIGrid m_SoldierGrid;

    private CopiesDB m_CopiesData;
    private BattleResult m_Result;
    private int m_OpenStage;  //开启的阶段


    public static LoseSettleController instance = null;

    void Awake()
    {
        instance = this;

        // The result is read here without a null check, so a battle result must be stored before
        // this object wakes up.
        m_Result = PlayerDataManager.GetInstance().BattleResult.Value;
        m_CopiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(m_Result.BattleId);
    }

    // Use this for initialization
    void Start()
    {
        m_OpenStage = 10;
        UpdatePlayerData();
        StartCoroutine(UpdateSoldiers());
    }

    // Update is called once per frame
    void Update()
    {

    }

    //装备锻造按钮
    public void OnEvolveButtonClick()
    {
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Recipe);
    }

    //角色升级按钮
    public void OnUpgradeButtonClick()
    {
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Upgrade);
    }


    public void OnConfirmButtonClick()
    {
        Battle currentBattle = FightDataManager.Instance().CurrentBattle;
        // With no current battle, confirm does nothing.
        if (currentBattle != null)
        {
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(currentBattle.LastScene);
        }



    }

    private void UpdatePlayerData()
    {
        List<PlayerSoldier> soldiers = PlayerDataManager.GetInstance().GetSoldiersInTeam();
        // Each result soldier is matched to team soldiers by id, and every match gets that
        // soldier's level and exp.
        for (int i = 0; i < m_Result.Soldiers.Count; i++)
        {
            for (int j = 0; j < soldiers.Count; j++)
            {
                if (m_Result.Soldiers[i].Id == soldiers[j].id)
                {
                    SoldierCaculate.AddPlayerSoldierExp(soldiers[j], m_Result.Soldiers[i].Level, m_Result.Soldiers[i].Exp);
                }
            }
        }
    }

    IEnumerator UpdateSoldiers()
    {
        int armsExp = m_CopiesData != null ? m_CopiesData.ArmsExp : 0;
        if (PlayerDataManager.GetInstance().getVipOverplus() > 0) {
            // A VIP bonus of half, truncated: 101 becomes 151. Then 151 * 15 / 100 uses integer
            // division and gives 22 per soldier.
            armsExp += (int)(armsExp * 0.5);
        }

        List<PlayerSoldier> teamSoldiers = PlayerDataManager.GetInstance().GetSoldiersInTeam();
        for (int i=0;i< teamSoldiers.Count; i++)
        {
            SettleSoldier.Create(m_SoldierGrid.gameObject, teamSoldiers[i], armsExp*15/100);
        }
        // Reposition waits one frame so the grid lays out the newly created soldiers.
        yield return new WaitForEndOfFrame();
        m_SoldierGrid.Reposition();
    }
}
