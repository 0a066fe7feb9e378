/*
 * Decides once, when the HUD wakes, which battle UI pieces show for the current battle type, and
 * moves three widgets to fixed positions for friend and PVP fights. It compares the current
 * battle's instance name against the Name of each fight class. It hides six objects first and then
 * turns on the ones that apply. The auto-battle button also needs a system-visibility check and,
 * in normal fights, enough stars on the current stage.
 */
using UnityEngine;

public class BattleUIShowController : MonoBehaviour {

    public GameObject m_WaveObject;
    public GameObject m_IntegalObject;
    public GameObject m_AutoObject;
    public GameObject m_BlockDisplay;
    public GameObject m_PVPObject;                              //竞技场和好友中表现方式不同
    public GameObject m_RageBattle;                     //是否显示怒气和随机小兵塔购买
    public GameObject m_KillObject;
    public GameObject m_FoodObject;                     //竞技场中这两个位置换了
    public GameObject m_PauseObject;

	// Use this for initialization
    void Awake()
    {
        
        m_WaveObject.SetActive(false);
        m_IntegalObject.SetActive(false);
        m_BlockDisplay.SetActive(false);
        m_PVPObject.SetActive(false);
        m_RageBattle.SetActive(false);
        m_AutoObject.SetActive(false);

        // Every later branch keys off this one name, so a battle type that matches no branch
        // leaves all six reset objects hidden.
        string battleType = FightDataManager.Instance().CurrentBattle.InstanceName;
        if (battleType == NormalFight.Name||battleType == SpecialFight.Name)
        {
            //普通副本中有怒气条
            m_RageBattle.SetActive(true);
        }
        if (PublicTools.IsSystemVisable(22))
        {
            //普通副本3星自动战斗
            int stageID = PlayerDataManager.GetInstance().GetBattleStageID();
            if (battleType == NormalFight.Name)
            {
                CopiesDB copiesDB = SQLiteDataManager.GetInstance().GetCopiesDBData(stageID);
                // Only stages whose copies entry is NORMAL can unlock auto battle here; other copy
                // types in a normal fight keep it hidden.
                if(copiesDB.CopiesType == CopiesType.NORMAL)
                {
                    var normalData = PlayerDataManager.GetInstance().GetNormalCopiesData(stageID);
                    if(normalData != null)
                    {
                        // Auto battle needs three stars or more; a stage with no saved record
                        // (null) stays without it.
                        if(normalData.star >=3)
                            m_AutoObject.SetActive(true);
                    }
                }
                
            }
            else if (battleType == SpecialFight.Name || battleType == EndLessFight.Name)
            {
                m_AutoObject.SetActive(true);
            }

           
        }
        
        if(battleType == EndLessFight.Name)
        {
            m_IntegalObject.SetActive(true);
            m_WaveObject.SetActive(true);
        }else if(battleType == BossFight.Name)
        {
            m_IntegalObject.SetActive(true);
        }else if(battleType == FriendFight.Name || battleType == PVPFight.Name)
        {
            // These three objects are not reset above, so other battle types keep their scene
            // positions; only friend and PVP fights move them to these fixed local coordinates.
            m_KillObject.transform.localPosition = new Vector3(-520,202,0);
            m_FoodObject.transform.localPosition = new Vector3(368,193,0);
            m_PauseObject.transform.localPosition = new Vector3(507,200,0);
            m_PVPObject.SetActive(true);
        }
    }
	void Start () {
	
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
