/*
 * Runs the main battle HUD. It publishes itself as a static Instance, and chooses between a
 * track-battle overlay and the normal battle panel. It wires click handlers for pause, tower skill
 * and each barrack, and redraws food every frame. A barrack click spawns a soldier when that
 * barrack allows it and dismisses the soldier hint, which otherwise appears after five seconds.
 * Other code uses Instance to refresh barracks, add soldier buffs, toggle auto battle and trigger
 * settlement through the Win component.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fight
{
    public class BattleUIController : MonoBehaviour
    {
        /// <summary>
        /// Cleared by the first successful soldier spawn; while it is set, Update keeps adding to
        /// m_LifeTime to time the hint.
        /// </summary>
        public bool m_ShowPrompted = true;
        private string m_BattleName = string.Empty;
        public GameObject m_WinObj;
        //是否显示普通副本结算界面
        public GameObject m_NormalBattle;
        public GameObject m_SoldierPropmtTip;
        public float m_LifeTime = 0.0f;
        public Pause m_Pause;
        public FoodDisplay m_Food;
        public TowerSkillDisplay m_TowerSkill;
        public UISprite m_AutoSprite;
        private bool m_AutoEnable = false;
        public List<ProduceSoldierFrame> m_BarrackList = new List<ProduceSoldierFrame>();
        public UIPlaySound m_SoundPlayer;
        public AudioClip m_SoundSummon;
        public AudioClip m_SoundSumDea;
        public AudioClip m_SoundClikSf;

        /// <summary>
        /// Food costs for three fixed soldier IDs, read from the soldier table in Start.
        /// </summary>
        private int needFood500201, needFood501101, needFood500101;

        private static BattleUIController g_Instance = null;
        public static BattleUIController Instance
        {
            get { return g_Instance; }
        }

        void Awake()
        {
            // Instance points to whichever controller woke most recently.
            g_Instance = this;
            m_BattleName = FightDataManager.Instance().CurrentBattle.InstanceName;

            int battleId = FightData.GetInstance().FightInfo.BattleId;
            TrackDB trackDB = SQLiteDataManager.GetInstance().GetTrackDBData(battleId);
            // When the track table has an entry for this battle ID, a TrackBattle prefab is added
            // as a child and initialised from that entry, and the normal battle panel is hidden.
            if (trackDB != null)
            {
                GameObject trackBattleObj = NGUITools.AddChild(gameObject, LuaFramework.Util.LoadModulePrefab("Fight", "TrackBattle"));
                trackBattleObj.GetComponent<TrackController>().Init(trackDB);

                m_NormalBattle.SetActive(false);
            }else
            {
                m_NormalBattle.SetActive(true);
            }
        }

        void Start()
        {
            // Pause and tower skill share OnClick, which tells them apart by the clicked object.
            UIEventListener.Get(m_Pause.gameObject).onClick = OnClick;
            UIEventListener.Get(m_TowerSkill.gameObject).onClick = OnClick;
            for (int i = 0; i < m_BarrackList.Count; ++i)
            {
                UIEventListener.Get(m_BarrackList[i].gameObject).onClick = OnBarrackClick;
            }

            needFood500201 = SQLiteDataManager.GetInstance().GetSoldierData(500201).Food;
            needFood501101 = SQLiteDataManager.GetInstance().GetSoldierData(501101).Food;
            needFood500101 = SQLiteDataManager.GetInstance().GetSoldierData(500101).Food;

            // Food is cast to int for display, so 12.8 food shows as 12.
            m_Food.Refresh((int)LocalPlayer.Instance.Food, LocalPlayer.Instance.MaxFood);
            RefreshBarrackList(LocalPlayer.Instance.UseATeam);
        }

        void Update()
        {
            if (m_ShowPrompted)
            {
                m_LifeTime += Time.deltaTime;
                // Once more than five seconds pass without a spawn, the hint is shown, and
                // SetActive(true) repeats every frame until a spawn clears m_ShowPrompted.
                if (m_LifeTime > 5.0f)
                {
                    //提示界面激活提示兵种
                    m_SoldierPropmtTip.SetActive(true);

                }
            }
            m_Food.Refresh((int)LocalPlayer.Instance.Food, LocalPlayer.Instance.MaxFood);
        }

        void OnClick(GameObject obj)
        {
            // Objects are matched by GetHashCode; a click from any other object does nothing.
            if (obj.GetHashCode() == m_Pause.gameObject.GetHashCode())
            {
                m_Pause.ClickSelf();
            }
            else if (obj.GetHashCode() == m_TowerSkill.gameObject.GetHashCode())
            {
                // The skill fires only when TowerSkill reports it is ready; otherwise the click is
                // ignored.
                if (LocalPlayer.Instance.TowerSkill.CanUseSkill)
                {
                    LocalPlayer.Instance.TowerSkill.UseSkill();

                }
            }
        }

        void OnBarrackClick(GameObject obj)
        {
            //判断按键类型
            for (int i = 0; i < m_BarrackList.Count; ++i)
            {
                // The loop checks every barrack even after a match, but only the clicked one can
                // spawn.
                if(obj.GetHashCode() == m_BarrackList[i].gameObject.GetHashCode())
                {
                    //判断兵营能否产生士兵,能产生的话 出兵
                    if (m_BarrackList[i].IsCanBornSoldier())
                    {
                        m_ShowPrompted = false;
                        m_SoldierPropmtTip.SetActive(false);
                        m_BarrackList[i].AddSolider();
                    }
                }
            }
        }

        public void OnClickAutoBattle()
        {
            // Each call flips the state; the sprite name and the player's behavior tree then
            // follow the new value.
            m_AutoEnable = !m_AutoEnable;
            if (m_AutoEnable)
            {
                m_AutoSprite.spriteName = "Fight_icon_di_01";
            }
            else
            {
                m_AutoSprite.spriteName = "Public_icon_di_01";
            }
            LocalPlayer.Instance.SetBehaviorTreeEnable(m_AutoEnable);
        }
        public void RefreshBarrackList(bool useATeam)
        {
            for (int i = 0; i < m_BarrackList.Count; ++i)
            {
                m_BarrackList[i].ChangePlayerSoldier(useATeam);
            }
        }

        public void AddSoldierBuff(int index, int buffId)
        {
            // Indices 5 and up are folded back by 5, so index 7 targets barrack 2; realIndex must
            // still be below m_BarrackList.Count or the indexer throws.
            int realIndex = index >= 5 ? index - 5 : index;
            m_BarrackList[realIndex].m_ABuffSystem.AddBuff(buffId);
        }

        public void SettleMement(bool leftWin = true)
        {
            // With no Win object assigned, settlement does nothing.
            if (m_WinObj != null)
            {
                m_WinObj.GetComponent<Win>().BattleSettle(leftWin);
            }
        }
    }
}
