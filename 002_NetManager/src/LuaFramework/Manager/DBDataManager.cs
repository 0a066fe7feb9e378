/*
 * Loads the game's static configuration tables and answers lookups against them. OnInit reads each
 * table by name through LoadDataApi, which turns a JSON text asset into a typed list. It then
 * loads the SQLite config, unloads the config bundle, builds the guide-step wrappers and loads the
 * localization text. After that, the getters only read the in-memory lists. Single-row lookups
 * search the list in order and return the first match, or null when nothing matches. List getters
 * hand back the live list, so anything a caller adds or removes changes the cache for every later
 * lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
//数据控制
namespace LuaFramework.Manager
{
    public class DBDataManager : View
    {
        /// <summary>
        /// Each table field starts as an empty list, so lookups return null rather than throwing if
        /// OnInit has not run yet. OnInit replaces each list with the one LoadDataApi returns.
        /// </summary>
        List<SoldierBase> m_SoldierList = new List<SoldierBase>(); //武将基础信息
        List<SoldierModel> m_SoldierModelList = new List<SoldierModel>();//UI
        List<EquipmentDataDB> m_EquipmentList = new List<EquipmentDataDB>();//装备基础信息
        List<SoldierFamilyDB> m_SoldierFamilyList = new List<SoldierFamilyDB>();//武将同伴表
        List<EquipmentUpgradeDB> m_EquipUpgradeList = new List<EquipmentUpgradeDB>();
        List<ItemBase> m_ItemBaseList = new List<ItemBase>();
        List<ErrorCodeDB> m_ErrorCodeList = new List<ErrorCodeDB>();
        List<SoldierExpInfo> m_SoldierExpInfoList = new List<SoldierExpInfo>();
        List<LotteryBaseDB> m_LotteryList = new List<LotteryBaseDB>();
        List<PVPRankInfoDB> m_PVPRankInfo = new List<PVPRankInfoDB>();
        List<RouletteDataDB> m_RouletteList = new List<RouletteDataDB>();
        List<PropSkill> m_SkillList = new List<PropSkill>();
        List<SoldierPrice> m_soldierPrice = new List<SoldierPrice>();
        List<TreasureFragment> m_treasureFraments = new List<TreasureFragment>();
        List<TreasureDB> m_treasure = new List<TreasureDB>();
        List<SystemOpenDB> m_SystemOpen = new List<SystemOpenDB>();
        /// <summary>
        /// Filled from the "guide" table and public, so other code can read or replace it directly
        /// as well as through GetGuideData and GetGuideById.
        /// </summary>
        public List<GuideDB> m_GuideData = new List<GuideDB>();
        /// <summary>
        /// Raw guide-step rows. ResetGuideChildData sorts this list in place and derives
        /// m_GuideChildData from it, so changes made here after OnInit do not reach the derived
        /// list.
        /// </summary>
        public List<GuideTempDB> m_GuideChildDB = new List<GuideTempDB>();
        /// <summary>
        /// Wrapped guide steps in ascending Id order. Only ResetGuideChildData rebuilds it.
        /// </summary>
        List<GuideChildData> m_GuideChildData = new List<GuideChildData>();
        List<CardShopDB> m_CsDBList = new List<CardShopDB>();
        List<NoticeData> _listNotice = new List<NoticeData>();
        List<PVPRankRewardDB> m_PVPRankRewardList = new List<PVPRankRewardDB>();
        List<YingCaiShenData> _listYingCaiShen = new List<YingCaiShenData>();
        List<LanguageData> _listLanguage = new List<LanguageData>();
        List<SkillDB> m_SkillInfoList = new List<SkillDB>();
        List<SkillUpgradeDB> m_SkillUpInfoList = new List<SkillUpgradeDB>();
        List<TribeContributeDB> m_TribeContributeList = new List<TribeContributeDB>();
        List<TribeLogDB> m_TribeLogList = new List<TribeLogDB>();
        List<TribeInfoDB> m_TribeInfoList = new List<TribeInfoDB>();
        List<CountryInfoDB> m_CountryList = new List<CountryInfoDB>();
        List<Miscellaneous> m_miscellaneous = new List<Miscellaneous>();
        List<TribePostDB> m_TribePost = new List<TribePostDB>();

        /// <summary>
        /// Loads every table in one pass. A table whose text asset is missing ends up as an empty
        /// list, so one missing file does not stop the rest from loading.
        /// </summary>
        public void OnInit()
        {
            m_miscellaneous = LoadDataApi<Miscellaneous>("miscellaneous");
            m_SoldierList = LoadDataApi<SoldierBase>("soldier");
            m_SoldierModelList = LoadDataApi<SoldierModel>("soldiermodel");
            m_PVPRankInfo = LoadDataApi<PVPRankInfoDB>("pvpreward");
            m_EquipmentList = LoadDataApi<EquipmentDataDB>("equipment");
            m_SoldierFamilyList = LoadDataApi<SoldierFamilyDB>("soldierfamily");
            m_EquipUpgradeList = LoadDataApi<EquipmentUpgradeDB>("upgradeequipment");

            m_ItemBaseList = LoadDataApi<ItemBase>("item");
            m_ErrorCodeList = LoadDataApi<ErrorCodeDB>("errorcode");
            m_SoldierExpInfoList = LoadDataApi<SoldierExpInfo>("roleexp");

            m_LotteryList = LoadDataApi<LotteryBaseDB>("lottery");
            m_RouletteList = LoadDataApi<RouletteDataDB>("roulette");

            m_SkillList = LoadDataApi<PropSkill>("propskill");
            m_soldierPrice = LoadDataApi<SoldierPrice>("soldierprice");
            m_treasureFraments = LoadDataApi<TreasureFragment>("fragment");
            m_treasure = LoadDataApi<TreasureDB>("treasure");
            m_SystemOpen = LoadDataApi<SystemOpenDB>("opensystem");
            m_GuideData = LoadDataApi<GuideDB>("guide");

            m_GuideChildDB = LoadDataApi<GuideTempDB>("guidestep");
            m_CsDBList = LoadDataApi<CardShopDB>("dijingshop");

            _listNotice = LoadDataApi<NoticeData>("systembroad");
            m_PVPRankRewardList = LoadDataApi<PVPRankRewardDB>("rankreward");
             
            m_SkillInfoList = LoadDataApi<SkillDB>("skill");
            m_SkillUpInfoList = LoadDataApi<SkillUpgradeDB>("skillupgrade");
            _listYingCaiShen = LoadDataApi<YingCaiShenData>("yingcaishen");
            _listLanguage = LoadDataApi<LanguageData>("language");
            m_TribeContributeList = LoadDataApi<TribeContributeDB>("tribedonate");
            m_TribeLogList = LoadDataApi<TribeLogDB>("tribejournal");
            m_TribeInfoList = LoadDataApi<TribeInfoDB>("tribeinfo");
            m_CountryList = LoadDataApi<CountryInfoDB>("country");
            m_TribePost = LoadDataApi<TribePostDB>("tribepost");

            // These steps run only after every LoadDataApi call above. The config bundle is
            // unloaded once all tables have been read from it. The guide-step wrappers are built
            // only once m_GuideChildDB holds the loaded rows.
            SQLiteDataManager.GetInstance().LoadConfig();
            ResManager.UnLoadConfigBundle();
            ResetGuideChildData();
            Localization.Load(Resources.Load<TextAsset>("chinese"));
        }
        public Miscellaneous GetMiscellInfo(int id)
        {
            return m_miscellaneous.Find(data => data.Id == id);
        }
        public CountryInfoDB GetCountryInfo(int id)
        {
            return m_CountryList.Find(data => data.Id == id);
        }
        public List<CountryInfoDB> GetCountryInfoList()
        {
            return m_CountryList;
        }
        public TribeContributeDB GetTribeContributeInfo(int id)
        {
            return m_TribeContributeList.Find(data => data.Id == id);
        }
        /// <summary>
        /// Matches on SkillID rather than a generic Id column.
        /// </summary>
        public SkillDB GetSkillInfo(int id)
        {
            return m_SkillInfoList.Find(data => data.SkillID == id);
        }
        /// <summary>
        /// Looks up the upgrade row by both slot position and level. Either value alone is not
        /// enough to select the row.
        /// </summary>
        public SkillUpgradeDB GetSkillUpInfo(int pos, int lv)
        {
            return m_SkillUpInfoList.Find(data => data.lv == lv && data.setpos == pos);
        }      
        public CardShopDB GetCardDBbyId(int id)
        {
            return m_CsDBList.Find(data => data.Id == id);
        }

        public List<SoldierBase> GetSoldierList()
        {
            return m_SoldierList;
        }
        public SoldierBase GetSoldierBase(int id)
        {
            return m_SoldierList.Find(data => data.Id == id);
        }
        /// <summary>
        /// Clears first so the method can run again without leaving duplicate wrappers. It then
        /// sorts the raw rows by Id ascending, for example 12, 10, 11 becomes 10, 11, 12. The
        /// wrappers are created in that order, so m_GuideChildData inherits the sorted order.
        /// </summary>
        void ResetGuideChildData()
        {
            m_GuideChildData.Clear();
            m_GuideChildDB.Sort(delegate (GuideTempDB x, GuideTempDB y)
            {
                return x.Id - y.Id;
            });
            for (int i = 0; i < m_GuideChildDB.Count; i++)
            {
                m_GuideChildData.Add(GuideChildData.Create(m_GuideChildDB[i]));
            }
        }

        /// <summary>
        /// Selects one evolution stage of a soldier line by its shared BaseId and its star count.
        /// The single-argument overload matches the row Id instead.
        /// </summary>
        public SoldierBase GetSoldierBase(int baseID, int star)
        {
            return m_SoldierList.Find(data => data.BaseId == baseID && data.Star == star);
        }
        /// <summary>
        /// Experience rows are keyed by both PType and Level, so the same level can have different
        /// rows for different types.
        /// </summary>
        public SoldierExpInfo GetSoldierExp(int type, int level)
        {
            return m_SoldierExpInfoList.Find(data => data.PType == type && data.Level == level);
        }
        /// <summary>
        /// Returns a new list, so callers can change it freely without affecting the table. It
        /// holds every row sharing the BaseId, sorted by ascending Star. For example, rows with
        /// stars 3, 1, 2 come back as 1, 2, 3.
        /// </summary>
        public List<SoldierBase> GetEvolveSoldierList(int baseID)
        {
            List<SoldierBase> list = new List<SoldierBase>();

            for (int i = 0; i < m_SoldierList.Count; i++)
            {
                if (baseID == m_SoldierList[i].BaseId)
                {
                    list.Add(m_SoldierList[i]);
                }
            }

            list.Sort(delegate (SoldierBase x, SoldierBase y)
            {
                return x.Star - y.Star;
            });

            return list;
        }
        public List<SoldierModel> GetSoldierModelList()
        {
            return m_SoldierModelList;
        }
        public SoldierModel GetSoldierModelById(int id)
        {
            return m_SoldierModelList.Find(data => data.Id == id);
        }
        public List<EquipmentDataDB> GetEquipmentList()
        {
            return m_EquipmentList;
        }
        public EquipmentDataDB GetEquipmentData(int id)
        {
            return m_EquipmentList.Find(data => data.Id == id);
        }
        public List<SoldierFamilyDB> GetSoldierFamilyList()
        {
            return m_SoldierFamilyList;
        }
        public SoldierFamilyDB GetSoldierFamilyData(int id)
        {
            return m_SoldierFamilyList.Find(data => data.Id == id);
        }
        public EquipmentUpgradeDB GetEquipmentUpgradeData(int level, int star)
        {
            return m_EquipUpgradeList.Find(data => data.Level == level && data.Star == star);
        }
        public ItemBase GetItemBase(int id)
        {
            return m_ItemBaseList.Find(data => data.Id == id);
        }
        /// <summary>
        /// Error rows are matched on their Code column, not on Id.
        /// </summary>
        public ErrorCodeDB GetErrorCodeData(int id)
        {
            return m_ErrorCodeList.Find(data => data.Code == id);
        }
        public LotteryBaseDB GetLotteryBase(int id)
        {
            return m_LotteryList.Find(data => data.Id == id);
        }
        public RouletteDataDB GetRouletteData(int id)
        {
            return m_RouletteList.Find(data => data.Id == id);
        }
        public PropSkill GetPropSkillData(int id)
        {
            return m_SkillList.Find(data => data.Id == id);
        }
        /// <summary>
        /// Among skills of the given Type whose CopiesId is at or below copiesID, keeps the one
        /// with the highest Level. A later row replaces the current pick only when its Level is
        /// strictly higher, so on a tie the earlier row wins. For example, with type 2 and copiesID
        /// 5, rows (CopiesId 3, Level 1), (CopiesId 5, Level 4) and (CopiesId 7, Level 9) give the
        /// Level 4 row. The third row is skipped because 7 &gt; 5. Returns null when no row
        /// qualifies.
        /// </summary>
        public PropSkill GetMaxLevelPropSkill(int copiesID, int type)
        {
            PropSkill prop = null;
            for (int i = 0; i < m_SkillList.Count; i++)
            {
                if (m_SkillList[i].Type == type && m_SkillList[i].CopiesId <= copiesID)
                {
                    if (prop == null)
                        prop = m_SkillList[i];
                    if (m_SkillList[i].Level > prop.Level)
                        prop = m_SkillList[i];
                }
            }
            return prop;
        }
        /// <summary>
        /// Static, so it can load a table without an instance. It gets the text from the resource
        /// manager by table name. A missing asset is logged and yields an empty list rather than
        /// null, which keeps the Find calls in the getters working. Otherwise the whole text is
        /// parsed by LitJson as a JSON array of T.
        /// </summary>
        public static List<T> LoadDataApi<T>(string path)
        {
            TextAsset configText = null;
            configText = ManagerHelper.GetResManager().GetDBConfigText(path);
            if (configText == null)
            {
                Debug.Log("LoadData:" + path + "Error!");
                return new List<T>();
            }
            return LitJson.JsonMapper.ToObject<List<T>>(configText.text);
        }
        /// <summary>
        /// Price rows are keyed by level stored in their Id column.
        /// </summary>
        public SoldierPrice GetSoldierPrice(int level)
        {
            for (int i = 0; i < m_soldierPrice.Count; i++)
            {
                if (m_soldierPrice[i].Id == level)
                {
                    return m_soldierPrice[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Picks the StarN column of the row for this level. For example, level 10 with star 3
        /// returns Star3 of the row whose Id is 10. Star values outside 1 to 8 hit the default case
        /// and yield 0. Negative table values are clamped to 0 and logged.
        /// </summary>
        public int CaculateSoldierPrice(int level, int star)
        {
            int result = 0;
            SoldierPrice price = GetSoldierPrice(level);
            switch (star)
            {
                case 1:
                    {
                        result = price.Star1;
                        break;
                    }
                case 2:
                    {
                        result = price.Star2;
                        break;
                    }
                case 3:
                    {
                        result = price.Star3;
                        break;
                    }
                case 4:
                    {
                        result = price.Star4;
                        break;
                    }
                case 5:
                    {
                        result = price.Star5;
                        break;
                    }
                case 6:
                    {
                        result = price.Star6;
                        break;
                    }
                case 7:
                    {
                        result = price.Star7;
                        break;
                    }
                case 8:
                    {
                        result = price.Star8;
                        break;
                    }
                default: break;
            }
            if (result < 0)
            {
                result = 0;
                Debug.Log("Error price data!");
            }
            return result;
        }
        public TreasureDB GetTreasureData(int id)
        {
            for (int i = 0; i < m_treasure.Count; i++)
            {
                if (m_treasure[i].Id == id)
                {
                    return m_treasure[i];
                }
            }
            return null;
        }
        public TreasureFragment GetTreasureFragmentData(int id)
        {
            for (int i = 0; i < m_treasureFraments.Count; i++)
            {
                if (m_treasureFraments[i].Id == id)
                {
                    return m_treasureFraments[i];
                }
            }
            return null;
        }

        public SystemOpenDB GetSystemOpenData(int id)
        {
            return m_SystemOpen.Find(data => data.Id == id);
        }

        public List<GuideDB> GetGuideData()
        {
            return m_GuideData;
        }
        public GuideDB GetGuideById(int id)
        {
            for (int i = 0; i < m_GuideData.Count(); i++)
            {
                if (m_GuideData[i].Id == id)
                {
                    return m_GuideData[i];
                }
            }
            return null;
        }
        public GuideChildData GetGuideChildById(int id)
        {
            for (int i = 0; i < m_GuideChildData.Count; i++)
            {
                if (m_GuideChildData[i].Id == id)
                {
                    return m_GuideChildData[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Collects the steps of one guide into a new list and sorts them by Id ascending. The
        /// order then holds even if m_GuideChildData was not rebuilt after m_GuideChildDB changed.
        /// </summary>
        public List<GuideChildData> GetGuideChildListByGuide(int guide)
        {
            List<GuideChildData> list = new List<GuideChildData>();
            for (int i = 0; i < m_GuideChildData.Count; i++)
            {
                if (m_GuideChildData[i].Guide == guide)
                {
                    list.Add(m_GuideChildData[i]);
                }
            }
            list.Sort(delegate (GuideChildData x, GuideChildData y)
            {
                return x.Id - y.Id;
            });
            return list;
        }

        public List<NoticeData> GetNoticeList()
        {
            return _listNotice;
        }
        public List<PVPRankInfoDB> GetRankInfoList()
        {
            return m_PVPRankInfo;
        }
        public PVPRankInfoDB GetRankInfoData(int id)
        {
            for (int i = 0; i < m_PVPRankInfo.Count; i++)
            {
                if (m_PVPRankInfo[i].Id == id)
                {
                    return m_PVPRankInfo[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first rank whose inclusive MinScore to MaxScore range contains the score.
        /// For example, a score of 1000 matches a row spanning 1000 to 1999 because both bounds are
        /// inclusive. If ranges overlap, table order decides; a score outside every range gives
        /// null.
        /// </summary>
        public PVPRankInfoDB GetRankInfoByScore(int score)
        {
            for (int i = 0; i < m_PVPRankInfo.Count; i++)
            {
                if (score >= m_PVPRankInfo[i].MinScore && score <= m_PVPRankInfo[i].MaxScore)
                {
                    return m_PVPRankInfo[i];
                }
            }
            return null;
        }
        public PVPRankInfoDB GetRankInfoByGrade(int grade)
        {
            return m_PVPRankInfo.Find(data => data.Grade == grade);
        }
        public List<PVPRankRewardDB> GetRankRewardList()
        {
            return m_PVPRankRewardList;
        }
        public PVPRankRewardDB GetRankRewardData(int id)
        {
            for (int i = 0; i < m_PVPRankRewardList.Count; i++)
            {
                if (m_PVPRankRewardList[i].Id == id)
                {
                    return m_PVPRankRewardList[i];
                }
            }
            return null;
        }
        
        public YingCaiShenData GetYingCaiShenData(int id)
        {
            for (int i = 0; i < _listYingCaiShen.Count; i++)
            {
                if (_listYingCaiShen[i].ID == id)
                {
                    return _listYingCaiShen[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The row count of the yingcaishen table, not a value read from any row.
        /// </summary>
        public int GetYingCaiShenMaxNum()
        {
            return _listYingCaiShen.Count;
        }
        public void InitLanguage()
        {

        }

        public List<TribeLogDB> GetTribeLogList()
        {
            return m_TribeLogList;

        }
        public List<TribeInfoDB> GetTribeInfoList()
        {
            return m_TribeInfoList;
        }
        public List<TribePostDB> GetTribePostInfoList()
        {
            return m_TribePost;
        }
    }
}
