/*
 * Keeps the client's per-session player state in one lazily created singleton. This includes the
 * soldier roster, treasures and their fragments, friend and support lists, copy star progress, and
 * many public ModuleData and ModuleDataList slots that other code fills and reads. Most numeric
 * player values, such as gold, diamonds, power, levels, tech levels and team lists, are not held
 * here; the methods write them straight into the object returned by
 * ManagerHelper.GetGameDataManager().GetPlayerInfo(). Server time is a base value from
 * SetServerLongTime plus the RealTime seconds elapsed since that call, and friend help flags are
 * judged against that base with a one-day window. SetFriendDate, SetPlayerSoldiers and
 * SetPlayerCopiesData must run before the methods that read the friend list, the roster or the
 * copy data, because those fields start null.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Values stored in PlayerSoldier.mark to place a soldier in team A or team B;
/// SetPlayerSoldierMarkFalse writes 0 for a soldier in neither team.
/// </summary>
public static class TeamMark{
	public const int ATeam = 1;
	public const int BTeam = 2;
}

public class PlayerDataManager
{
	/// <summary>
	/// Built by the first GetInstance call and set back to null by ResetInstance, DeleteInstance
	/// and ResetPlayerDataManager, so the next GetInstance starts again from the field
	/// initializers.
	/// </summary>
	private static PlayerDataManager instance = null;

	/// <summary>
	/// The one-day help cooldown in seconds, compared against server timestamps in supportPla,
	/// SetFriendDate and SetFriendSignleData.
	/// </summary>
	private const int SECOND_ONE_DAY = 86400;

	private int m_BattleStageID = 1;
	/// <summary>
	/// Null until SetPlayerSoldiers runs; every roster lookup below except GetSoldiersInTeam and
	/// GetSortedSoldiers indexes it without a null check.
	/// </summary>
	private List<PlayerSoldier> m_Soldiers;
	private List<PlayerSoldier> m_PVPSoldiers;
	private List<TreasureIntData> m_Treasures;
	private List<TreasureIntData> m_FriendTreasures;
	private PlayerCopiesData m_copiesData;
	private List<Friend> m_friendList;
	private List<int> m_BattlePropskill;

	private SupportPlayer m_supportPlayer;
	private RankBase m_rankBase = new RankBase();
	private FriendInfoData m_friendCheckInfo;
	private List<FriendApply> m_friendApplyList;
	private Friend m_friendInfo = new Friend();

	/// <summary>
	/// Overwritten as the out target of TryGetValue in GetFriendDiInfo, so after a failed lookup it
	/// holds null.
	/// </summary>
	private List<Friend> m_friendSigneInfo = new List<Friend>();
	private PlayerSoldier promotingSoldier;
	private List<SupportPlayer> m_supportFriendList = new List<SupportPlayer>();
	private FriendCollectData m_FriendCollect;
	private List<RewardInfo> m_LoginRewardList;
	private PlayerReword m_PlayerReward;

	/// <summary>
	/// Other code writes and reads these containers; inside this class only soldierCount is read,
	/// by RemovePlayerSoldier.
	/// </summary>
	public ModuleData<int> BuyPowerCount = new ModuleData<int>();
	public ModuleDataList<PowerShopBase> PowerShopListData = new ModuleDataList<PowerShopBase>();
	public ModuleDataList<DiamondShopBase> DiamondShopListData = new ModuleDataList<DiamondShopBase>();
	public ModuleDataList<GoldShopBase> GoldShopListData = new ModuleDataList<GoldShopBase>();
	public ModuleDataList<RankBase> TeamEarthRank = new ModuleDataList<RankBase>();
	public ModuleDataList<RankBase> TeamFriendRank = new ModuleDataList<RankBase>();
	public ModuleData<RankBase> EndLessOwnRank = new ModuleData<RankBase>();
	public ModuleDataList<RankBase> EndLessFriendRank = new ModuleDataList<RankBase>();
	public ModuleData<BattleResult> BattleResult = new ModuleData<BattleResult>();
	public ModuleData<BossShowData> bossShowData = new ModuleData<BossShowData>();
	public ModuleDataList<TaskData> TaskListData = new ModuleDataList<TaskData>();
	public ModuleDataList<int> endtaskData = new ModuleDataList<int>();
	public ModuleData<TaskOtherData> taskOther = new ModuleData<TaskOtherData>();
	public ModuleDataList<stageData> normalData = new ModuleDataList<stageData>();
	public ModuleDataList<stageData> specialData = new ModuleDataList<stageData>();
	public ModuleDataList<TaskData> CurMissionData = new ModuleDataList<TaskData>();
	public ModuleDataList<int> FinishedData = new ModuleDataList<int>();
	public ModuleDataList<int> OpenActivityData = new ModuleDataList<int>();
	public ModuleDataList<CommonItem> taskItem = new ModuleDataList<CommonItem>();
	public ModuleDataList<CommonItem> LotteryResultData = new ModuleDataList<CommonItem>();
	public ModuleDataList<CommonItem> CardShopData = new ModuleDataList<CommonItem>();
	public ModuleDataList<CollectionSoldierData> CollectionDataList = new ModuleDataList<CollectionSoldierData>();
	public ModuleDataList<CollectionGroupData> CollectionGroupDataList = new ModuleDataList<CollectionGroupData>();
	public ModuleDataList<NormalCopiesData> NormalCopiesDataList = new ModuleDataList<NormalCopiesData>();
	public ModuleData<int> PVPSettleTimes = new ModuleData<int>();
	public ModuleData<int> PVPShopTimes = new ModuleData<int>();
	public ModuleData<int> OwnPVPWinTimes = new ModuleData<int>();
	public ModuleData<RankBase> OwnPVPRank = new ModuleData<RankBase>();
	public ModuleDataList<RankBase> PVPRankDataList = new ModuleDataList<RankBase>();
	public ModuleData<RankBase> OwnFriendRank = new ModuleData<RankBase>();
	public ModuleDataList<RankBase> FriendRankDataList = new ModuleDataList<RankBase>();
	public ModuleDataList<ArenaRecordData> PVPRecordList = new ModuleDataList<ArenaRecordData>();
	public ModuleDataList<ArenaRewardData> PVPRewardList = new ModuleDataList<ArenaRewardData>();
	public ModuleData<NetArenaMatchData> PVPMatch = new ModuleData<NetArenaMatchData>();
	public ModuleData<ArenaCostType> PVPCost = new ModuleData<ArenaCostType>();
	public ModuleData<NetPVPSettlement> pvpSettleShow = new ModuleData<NetPVPSettlement>();
	public ModuleData<UpgradeData> UpgradeData = new ModuleData<UpgradeData>();
	public ModuleData<int> sellGetGold = new ModuleData<int>();
	public ModuleData<int> shopTempVar = new ModuleData<int>();
	public ModuleData<BuyGetPower> shopNewTemp = new ModuleData<BuyGetPower>();
	public ModuleData<NetReChargeData> ReChargeData = new ModuleData<NetReChargeData>();
	public ModuleData<int> battleId = new ModuleData<int>();
	public ModuleData<int> pvpOtherId = new ModuleData<int>();
	public ModuleData<int> soldierCount = new ModuleData<int>();
	public ModuleData<NetVersionData> VersionData = new ModuleData<NetVersionData>();
	public ModuleData<VersionDataTemp> VersionDataTemp = new ModuleData<VersionDataTemp>();
	public ModuleData<VersionDataTemp> VersionDataLocal = new ModuleData<VersionDataTemp>();
	public ModuleData<bool> isFriend = new ModuleData<bool>();
	public ModuleData<int> evoleResultId = new ModuleData<int>();
	public ModuleData<string> tempLastScene = new ModuleData<string>();
	public ModuleData<UpgradeState> UpgradeIsNot = new ModuleData<UpgradeState>();

	public List<MailData> MailDataList{
		set;
		get;
	}

	public MailReveiveData ReveiveMailData{
		get;
		set;
	}

	public int monthcardData{
		get;
		set;
	}

	public VIPData vipData{
		get;
		set;
	}

	public FundData fundData{
		get;
		set;
	}

	/// <summary>
	/// Treats the player info VIP field, written by setVipTime, as an end time in server seconds
	/// and returns the seconds left; for example VIP 5000 at current time 4000 gives 1000, and the
	/// result goes negative once that time has passed.
	/// </summary>
	public int getVipOverplus(){
		return ManagerHelper.GetGameDataManager().GetPlayerInfo().VIP-(int)GetServerCurrentTime();
	}

	public void setVipTime(int time){
		ManagerHelper.GetGameDataManager().GetPlayerInfo().VIP = time;
	}

	/// <summary>
	/// Sorts in place with the highest Score first, then writes 1-based Rank in that order; scores
	/// 30, 50, 10 end as 50 rank 1, 30 rank 2, 10 rank 3. List.Sort is not stable, so equal scores
	/// get consecutive ranks in no fixed order.
	/// </summary>
	public static void SortListRank(List<RankBase> tempList){
		tempList.Sort(delegate(RankBase x, RankBase y) {
			return y.Score - x.Score;});
		for(int i = 0;i<tempList.Count;i++){
			tempList[i].Rank = i + 1;
		}
	}

	/// <summary>
	/// Same highest-first sort, but each entry keeps whatever Rank value it already had.
	/// </summary>
	public static void SortListRankNoRank(List<RankBase> tempList){
		tempList.Sort(delegate(RankBase x, RankBase y) {
			return y.Score - x.Score;});
	}

	/// <summary>
	/// Creates the instance on the first call; every later call returns that same object until one
	/// of the reset methods clears it.
	/// </summary>
	public static PlayerDataManager GetInstance()
	{
		if (instance == null) 
		{
			instance = new PlayerDataManager ();
		}
		return instance;
	}
	public static void ResetInstance()
	{
		instance = null;
	}

	/// <summary>
	/// Last server timestamp in seconds, as given to SetServerLongTime.
	/// </summary>
	private long m_serverLongTime;
	/// <summary>
	/// RealTime.time at the moment of that call; the time getters subtract it to count elapsed
	/// local seconds.
	/// </summary>
	private float m_serverTimeOffset;

	public long GetServerLongTime()
	{
		return m_serverLongTime;
	}
	public void SetServerLongTime(long time)
	{
		// Both values are written together, so the elapsed count starts again from zero at each
		// server sync.
		m_serverLongTime = time;
		m_serverTimeOffset = RealTime.time;
	}
	public long GetServerCurrentTime()
	{
		// Adds whole elapsed seconds to the stored base; for example a base of 100000 set at
		// RealTime 20.0 and read at RealTime 65.7 gives 100000 + 45 = 100045. Both terms are cast
		// to int before the add.
		return (int)m_serverLongTime + (int)(RealTime.time - m_serverTimeOffset);
	}
		
		public int GetRealyTime(){
		// Whole seconds since the last SetServerLongTime, with no server base added;
		// SetSupportFriendState stamps entries with this value.
		return (int)(RealTime.time-m_serverTimeOffset);
		
		}

	/// <summary>
	/// True means music is turned off; this property and OptionSoundIsNotOpen only store the
	/// backing fields declared further down.
	/// </summary>
	public bool OptionMusicIsNotOpen{
		get{
			return _OptionMusicIsNotOpen;
		}
		set{
			_OptionMusicIsNotOpen = value;
		}
	}

	public bool OptionSoundIsNotOpen{
		get{
			return _OptionSoundIsNotOpen;
		}
		set{
			_OptionSoundIsNotOpen = value;
		}
	}

		public void AddFriendListeInfo(Friend fr){
			
			// Adds one friend to all three friend views, which are kept in step: the support list
			// through supportPla, the dupNow-grouped dictionary, and m_friendList. Unlike
			// SetFriendDate it leaves canHelpRealy unset, and m_friendList must already be
			// non-null.
			SupportPlayer support = supportPla (fr);
			
			m_supportFriendList.Add (support);
			if(m_FriendDic.ContainsKey(fr.dupNow)){
				List<Friend> temp = m_FriendDic[fr.dupNow];
				temp.Add(fr);
			}else{
				List<Friend> temp = new List<Friend>();
				temp.Add(fr);
				m_FriendDic.Add(fr.dupNow,temp);
			}
			m_friendList.Add (fr);
		}

		public string FriendListById(int supportId){
		
			// Linear search that returns the first matching nick, or an empty string when no
			// friend has that playerId.
			for(int i=0;i<m_friendList.Count;i++){
			
				if(m_friendList[i].playerId == supportId){
					
					return  m_friendList[i].nick;
				}
			}
			
			return string.Empty;
		}

		public void SetPlayerTechnology(NetTechnology NData){
			// Copies eight tech levels from the network record onto player info;
			// AddUpgradeOptionLevel and GetUpgradeOptionLevel bump and read these same fields.
			ManagerHelper.GetGameDataManager().GetPlayerInfo().UpAtkLv = NData.UpAtkLv;
			ManagerHelper.GetGameDataManager().GetPlayerInfo().UpCdLv = NData.UpCdLv;
			ManagerHelper.GetGameDataManager().GetPlayerInfo().UpCityLv = NData.UpCityLv;
			ManagerHelper.GetGameDataManager().GetPlayerInfo().UpMaxLv = NData.UpMaxLv;
			ManagerHelper.GetGameDataManager().GetPlayerInfo().UpPlLv = NData.UpPlLv;
			ManagerHelper.GetGameDataManager().GetPlayerInfo().UpPoLv = NData.UpPoLv;
			ManagerHelper.GetGameDataManager().GetPlayerInfo().UpSkLv = NData.UpSkLv;
			ManagerHelper.GetGameDataManager().GetPlayerInfo().UpSpLv = NData.UpSpLv;
		}

		public void RemovePlayerSoldier(int backId,PlayerSoldier soldierdata){
			// Removes the soldier from the game data manager first, then stamps the soldier with
			// id backId. soldierCount.Value must be set before the call, because it becomes that
			// soldier's evolve value; only the first match is changed.
			ManagerHelper.GetGameDataManager().RemovePlayerSoldier(soldierdata);
		
			for (int i = 0;i < m_Soldiers.Count;i++){
				if(m_Soldiers[i].id==backId){
		
				m_Soldiers[i].evolve = GetInstance().soldierCount.Value;
					break;
				}
			
			
			}
		}
		/// <summary>
		/// IsHelpReady is 1 only when more than a full day (86400 s) has passed since cheerT.
		/// Example: server time 200000 and cheerT 100000 gives 13600 &gt; 0, so help is allowed.
		/// Uses the stored server time, not the advancing current time.
		/// </summary>
		public SupportPlayer supportPla(Friend fr){
			int timeNow = (int)m_serverLongTime;
			SupportPlayer support = new SupportPlayer();
			support.type = SupportType.Friend;
			support.playerID = fr.playerId;
			support.nickName = fr.nick;
			support.level = fr.level;
			support.headImage = fr.headId;
			support.surplusTime = fr.cheerT;

			if(timeNow - support.surplusTime - SECOND_ONE_DAY > 0){
		
				support.IsHelpReady = 1;
			}else{
				support.IsHelpReady = 0;
			}

			return support;
		
		}
	
	public void setFirendSignleValue(int friendid){
	
	// Sets isBattle to 10 on every friend with this id; SetFriendSignleData treats 10 as the sign
	// to reset that friend's battle field to 0.
	for(int i=0;i<m_friendList.Count;i++){
			
			if(m_friendList[i].playerId == friendid){
				m_friendList[i].isBattle = 10;
			}
		}
	
	}

	public void SetFriendDate(List<Friend> friendData)
	{
	
		// Replaces both derived views wholesale, so any entries added earlier through
		// AddFriendListeInfo are dropped.
		m_FriendDic = new Dictionary<int, List<Friend>> ();
		m_supportFriendList = new List<SupportPlayer> ();

		// Keeps the caller's list object itself, so the canHelpRealy writes below and every later
		// edit change the caller's list too.
		m_friendList = friendData;

		// Uses the stored sync time, not GetServerCurrentTime, so the flags only move when a new
		// server time is set.
		int timeNow = (int)m_serverLongTime;
		for (int i = 0; i < friendData.Count; i ++) {

			SupportPlayer support = supportPla (friendData[i]);
			m_supportFriendList.Add (support);
			// canHelpRealy follows the same one-day rule as IsHelpReady but measured from canHelp
			// instead of cheerT.
			if(timeNow  - m_friendList[i].canHelp - SECOND_ONE_DAY > 0){
				m_friendList[i].canHelpRealy = 1;
			}else{
				m_friendList[i].canHelpRealy = 0;
			}

		}

		// Second pass that groups friends by dupNow; friends sharing a dupNow value end up in one
		// list, in input order.
		for(int j = 0;j<friendData.Count;j++){
			if(m_FriendDic.ContainsKey(m_friendList[j].dupNow)){
			
				List<Friend> temp = m_FriendDic[friendData[j].dupNow];
				temp.Add(friendData[j]);
		
			}else{
		
				List<Friend> temp = new List<Friend>();
				temp.Add(friendData[j]);
				m_FriendDic.Add(friendData[j].dupNow,temp);
			}
			
		}
				
	
	}

	public bool IsFriend(int playerId)
	{
		// Searches the support list rather than m_friendList; the two hold the same players when
		// both were filled by SetFriendDate or AddFriendListeInfo. It returns false before any
		// load, since the support list starts empty.
		for (int i = 0; i < m_supportFriendList.Count; i ++) {
			if (m_supportFriendList[i].playerID == playerId) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Friends grouped by their dupNow value; filled by SetFriendDate and AddFriendListeInfo.
	/// </summary>
	private Dictionary<int,List<Friend>> m_FriendDic = new Dictionary<int, List<Friend>>();

	public List<Friend> GetFriendDiInfo(int dupNow){
	
		// On a hit the live list from the dictionary is returned, so edits to it change the
		// grouping; on a miss the field is set to null and null is returned.
		if(m_FriendDic.TryGetValue(dupNow, out m_friendSigneInfo)){
		
		}

		return m_friendSigneInfo;
	}

	public List<SupportPlayer> GetSupportFriendDate()
	{
		// Returns the live list, which SetSupportFriendState edits in place.
		return m_supportFriendList;
	}

	private bool _OptionMusicIsNotOpen;
	private bool _OptionSoundIsNotOpen;

	/// <summary>
	/// Stamps the time since the server sync and clears IsHelpReady for every support entry with this
	/// id, marking the helper as used.
	/// </summary>
	public void SetSupportFriendState(int id)
	{
		// Every entry with a matching id is updated, not only the first.
		for (int i = 0; i < m_supportFriendList.Count; i ++) {
			if (id == m_supportFriendList[i].playerID) {
				m_supportFriendList[i].surCurTime = GetRealyTime();
				m_supportFriendList[i].IsHelpReady = 0;
			}
		}
	}

	public List<PlayerSoldier> GetGuidefriendFighting(){
		// Builds a new list of three soldiers with id -1 from hard-coded base ids on each call,
		// independent of the player's roster.
		List<PlayerSoldier > temp = new List<PlayerSoldier>();
		temp.Add(PlayerSoldier.Create (-1, 502201));
		temp.Add(PlayerSoldier.Create (-1, 501801));
		temp.Add(PlayerSoldier.Create (-1, 501501));
	
		return temp;
	
	}

	public List<PlayerSoldier> GetfriendTempFighting(){
	
		// Each pick is independent, so one soldier can appear more than once. The list holds the
		// roster objects themselves, and m_Soldiers must hold at least one soldier, since
		// Random.Range with ints excludes its upper bound.
		List<PlayerSoldier> temp = new List<PlayerSoldier>();
		temp.Add(m_Soldiers[UnityEngine.Random.Range(0,m_Soldiers.Count)]);
		temp.Add(m_Soldiers[UnityEngine.Random.Range(0,m_Soldiers.Count)]);
		temp.Add(m_Soldiers[UnityEngine.Random.Range(0,m_Soldiers.Count)]);
	
		return temp;
	
	}	


	public void SetLoginRewardList(List<RewardInfo> listInfo){
		
		// Stores the given list object; passing null leaves the field null.
		if(m_LoginRewardList == null){
			m_LoginRewardList = new List<RewardInfo>();
		}
		m_LoginRewardList = listInfo;
	}
	
	public List<RewardInfo> GetLoginRewardList(){
		
		// Null and empty both come back as null, so callers only need one check.
		if(m_LoginRewardList == null || m_LoginRewardList.Count <= 0){
			return null;
		}
		return m_LoginRewardList;
	}

	public void SetPlayerReward(PlayerReword Info){
		
		// Stores the given object itself; a null argument leaves the field null.
		if(m_PlayerReward==null){
			m_PlayerReward = new PlayerReword();
		}
		
		m_PlayerReward = Info ;	
	}
	
	public PlayerReword GetPlayerReward(){
		
		return m_PlayerReward;
	}

	public List<Friend> GetFriendDate()
	{
		return m_friendList;
	}

	public bool GetIsNotFriend(int uid){
	
		// Returns true when uid matches no entry in m_friendList; IsFriend answers the opposite
		// question from the support list.
		for (int i = 0; i < m_friendList.Count; i++) {
			if(m_friendList[i].playerId == uid){
			return false;
			}
		}
		return true;
	}

	public void SetFriendApplyDate(List<FriendApply> friendData)
	{
		m_friendApplyList = friendData;
	}

	public List<FriendApply> GetFriendApplyDate()
	{
		return m_friendApplyList;
	}

	public void SetFriendInfoData(FriendInfoData friendData)
	{
		m_friendCheckInfo = friendData;
	}

	public FriendInfoData GetFriendInfoData()
	{
		return m_friendCheckInfo;
	}

	public void SetFriendSignleData(int id,int serverTimeTemp)
	{
		// Looks up one friend by id and stores it as m_friendInfo. A friend whose canHelpRealy is
		// already 0 is stored unchanged, with no time recheck. Otherwise canHelpRealy is
		// recomputed against serverTimeTemp as given by the caller; for example 200000 - 150000 -
		// 86400 = -36400 gives 0. With no match, or a null friend list, m_friendInfo stays as it
		// was.
		Debug.Log ("SetFriendSignleData=="+id);
				if(m_friendList!=null){

			for (int i = 0; i < m_friendList.Count; i ++) {
				if (m_friendList [i].playerId == id) {
					if (m_friendList [i].canHelpRealy == 0) {
						m_friendInfo = m_friendList [i];
						return;
					}
					// Consumes the isBattle mark set by setFirendSignleValue by zeroing the battle
					// field.
					if (m_friendList[i].isBattle == 10) {
						m_friendList[i].battle = 0;
					}
		
					if (serverTimeTemp  - m_friendList[i].canHelp - SECOND_ONE_DAY > 0) {
			
						m_friendList[i].canHelpRealy = 1;
					} else {
			
						m_friendList[i].canHelpRealy = 0;
					}
		
		
		
		
					m_friendInfo = m_friendList [i];
				}

		}


		}
		
	}

	public Friend GetFriendSignleData()
	{
		// Returns the last friend chosen by SetFriendSignleData, or the empty Friend from the
		// field initializer if none was chosen.
		return m_friendInfo;
	}

	public void SetDeleteFriendApply(int friendId)
	{
		// Removes apply entries whose friendId matches; SetFriendApplyDate must have supplied the
		// list first.
		for (int i = 0; i < m_friendApplyList.Count; i ++) 
		{
			if (m_friendApplyList[i].friendId == friendId) {
				m_friendApplyList.RemoveAt(i);
			}
		}
	}

	public void SetFriendHelpDate(int id)
	{
		// Each matching friend loses help availability, adds one to the player's FHTime counter
		// and raises a HelpFriend change notice, so a repeated id counts more than once.
		for (int i = 0; i < m_friendList.Count; i++) {

			if (m_friendList[i].playerId == id) {
		
				m_friendList[i].canHelpRealy = 0;
				ManagerHelper.GetGameDataManager().GetPlayerInfo().FHTime++;
		
				DataChangeSystem.SetHelpFriend("HelpFriend");
			}
		}
	}

	public void setRankBase(RankBase rankBase)
	{
		m_rankBase = rankBase;
	}

	public RankBase GetRankBase()
	{
		return m_rankBase;
	}

	public void SetPVPSolider(List<PlayerSoldier> soldierlist)
	{
		// Stores the list object; GetPVPSoldier searches it by id and returns null when no soldier
		// matches.
		m_PVPSoldiers = soldierlist;
	}

	public PlayerSoldier GetPVPSoldier(int id)
	{
		for (int i = 0; i < m_PVPSoldiers.Count; i ++) 
		{
			if (m_PVPSoldiers[i].id == id) {
				return m_PVPSoldiers[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Static, so unlike the instance fields it survives ResetInstance and DeleteInstance.
	/// </summary>
	private static ENTRY m_eEntry;

	public static void SetEntry(ENTRY entry)
	{
		m_eEntry = entry;
	}
	public ENTRY GetEntry()
	{
		return m_eEntry;
	}
	//玩家数据
	public static void DeleteInstance()
	{
		// Does the same as ResetInstance: the next GetInstance creates a new manager with fresh
		// state.
		instance = null;
	}
	public void ResetPlayerDataManager()
	{
		// Clears the static instance no matter which object this is called on; the object itself
		// keeps its data, but GetInstance will no longer return it.
		if (instance != null) 
		{
			instance = null;
		}
			
	}
	public void SetPlayerNameInfo(string nick)
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().Nick = nick ;
	}

	public void SetPlayerHeadInfo(int headId)
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().HeadId = headId ;
	}

	public void SetPlayerIntNumAdd()
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().InNum++;
	}
	
	public string GetPlayerGUID()
	{
		return ManagerHelper.GetGameDataManager().GetPlayerInfo().GUID;
	}
	public void AddPlayerDiamond(int value)
	{
		// Adds a signed amount and clamps at zero; 30 diamonds with value -50 end at 0. The Gold,
		// Friend, CurPower and SpPower adders below follow the same pattern.
		ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond += value;
		if(ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond <0)
		{
			ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond  = 0;
		}
	}
	/// <summary>
	/// Assigns value outright instead of adding it.
	/// </summary>
	public void AddPlayerSpPowerCount(int value)
	{
		///剩余挑战次数
		ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPowerCount = value;
	}
	public void AddPlayerHornoPointCount(int value)
	{
		// Adds with no lower clamp, unlike the other currency adders.
		ManagerHelper.GetGameDataManager().GetPlayerInfo().ArenaCurrency += value;
	}
	public void AddPlayerGold(int value)
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold += value;
		if(ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold <0)
		{
			ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold  = 0;
		}
	}
	public void AddPlayerFrindShip(int value)
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().Friend += value;
		if(ManagerHelper.GetGameDataManager().GetPlayerInfo().Friend <0)
		{
			ManagerHelper.GetGameDataManager().GetPlayerInfo().Friend  = 0;
		}
	}
	public void AddPlayerPow(int value)
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().CurPower += value;
		if(ManagerHelper.GetGameDataManager().GetPlayerInfo().CurPower < 0)
		{
			ManagerHelper.GetGameDataManager().GetPlayerInfo().CurPower = 0;
		}
	}
	public void AddPlayerSpPow(int value)
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPower += value;
		if(ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPower < 0)
		{
			ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPower = 0;
		}
	}
	public void UpdataPower(int value)
	{
		// Overwrites CurPower with an absolute value and applies no clamp; UpdataSPower does the
		// same for SpPower.
		ManagerHelper.GetGameDataManager().GetPlayerInfo().CurPower = value;
	
	}
	public void UpdataSPower(int value)
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPower = value;
		
	}
		public void AddPlayerSpecialPow(int value)
	{
		// Same add-and-clamp on SpPower as AddPlayerSpPow.
		ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPower += value;
		if(ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPower < 0)
		{
			ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPower = 0;
		}
	}
	public void AddPlayerPropSkill(int id,int num)
	{
		// Maps a prop skill id to its type through the database table, then adds num to the
		// counter for that type.
		PropSkill propSk = ManagerHelper.GetDBDataManager().GetPropSkillData(id);
		AddPlayerPropSkillByType (propSk.Type, num);
	}
	public void AddPlayerPropSkillByType(int type,int num)
	{	
		// Types 1 to 4 map to PropSk1 to PropSk4 and any other type is ignored; num can be
		// negative and nothing clamps the result.
		switch (type) 
		{
		case 1:
			ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk1 += num;
			break;
		case 2:
			ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk2 += num;
			break;
		case 3:
			ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk3 += num;
			break;
		case 4:
			ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk4 += num;
			break;
		default:
			break;
		}
	}

	public void AddPlayerPropSkillByType(int type )
	{	
		// Raises the counter for this type to 1 only when it is 0, so it guarantees at least one
		// without stacking.
		switch (type) 
		{
		case 1:
			if(ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk1 == 0)
			{
				ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk1+=1;
			}
			break;
		case 2:
			if(ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk2 == 0)
			{
				ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk2+=1;
			}
			break;
		case 3:
			if(ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk3 == 0)
			{
				ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk3+=1;
			}
			break;
		case 4:
			if(ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk4 == 0)
			{
				ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk4+=1;
			}
			break;
		default:
			break;
		}
	}
	public float GetPlayerExpPercent()
	{
		// Integer math truncates to whole percent before the float divide: CurExp 37 and maxExp
		// 120 give 3700 / 120 = 30, then 0.30. maxExp must be non-zero.
		int maxExp = (SQLiteDataManager.GetInstance ()).GetPlayerMaxExp (ManagerHelper.GetGameDataManager().GetPlayerInfo().Type, ManagerHelper.GetGameDataManager().GetPlayerInfo().Level);
		return ManagerHelper.GetGameDataManager().GetPlayerInfo().CurExp * 100 / maxExp / 100f;
	}

	public void AddPlayerExp(int type,int level,int exp)
	{
		// Sets absolute type, level and exp, likely as sent from outside; the UpGrade condition is
		// raised only when the level number changes, since type is not compared.
		if(ManagerHelper.GetGameDataManager().GetPlayerInfo().Level != level)
		{
			FeatureManager.GetInstance().SetMeetCondition(Feature.UpGrade,true);
		}
		ManagerHelper.GetGameDataManager ().GetPlayerInfo ().Type = type;
		ManagerHelper.GetGameDataManager().GetPlayerInfo().Level = level;
		ManagerHelper.GetGameDataManager().GetPlayerInfo().CurExp = exp;
		TaskDataManager.GetInstance ().LevelCheck ();
		DataChangeSystem.SetPlayerInfo ("PlayerLevelTaskReward");
	}

	public void AddPlayerExp(int value)
	{
		// VIP flag 1 adds half the gain, truncated; 15 becomes 15 + 7 = 22.
		if (vipData != null && vipData.playerVIPInfo.flag == 1) {
						value += (int)(value * 0.5);
				}
		SoldierExpInfo playerUpgradedate = SQLiteDataManager.GetInstance().GetPlayerUpgradeData(ManagerHelper.GetGameDataManager().GetPlayerInfo().Type,ManagerHelper.GetGameDataManager().GetPlayerInfo().Level);
		int expLined = playerUpgradedate.MaxExp;
		// A current level whose MaxExp is zero or less accepts no exp at all and returns before
		// any event is sent.
		if(expLined <= 0){
			return;
		}
		// Example: at level 5 with MaxExp 100 and CurExp 80, a gain of 50 gives 130. One pass
		// moves to level 6 with CurExp 30 and pays level 6's Diamond and Power. If level 6 needs
		// 200, the loop stops there.
		ManagerHelper.GetGameDataManager().GetPlayerInfo().CurExp += value;
		// Can level up several times from one gain. Each step takes away the cost of the level
		// just finished, then reads the next level's cost and pays that row's Diamond and Power;
		// a next level whose MaxExp is zero or less (a cap) ends the loop there.
		while(expLined > 0 && ManagerHelper.GetGameDataManager().GetPlayerInfo().CurExp >= expLined)
		{
			// At level 99 a level-up wraps to level 1 of the next Type instead of going to 100,
			// and that wrap does not raise the UpGrade condition.
			if(ManagerHelper.GetGameDataManager().GetPlayerInfo().Level <99)
			{
				FeatureManager.GetInstance().SetMeetCondition(Feature.UpGrade,true);
				ManagerHelper.GetGameDataManager().GetPlayerInfo().Level++;
			}
			else
			{
				ManagerHelper.GetGameDataManager().GetPlayerInfo().Level = 1;
				ManagerHelper.GetGameDataManager().GetPlayerInfo().Type++;
			}
			ManagerHelper.GetGameDataManager().GetPlayerInfo().CurExp -= expLined;
			playerUpgradedate = SQLiteDataManager.GetInstance().GetPlayerUpgradeData(ManagerHelper.GetGameDataManager().GetPlayerInfo().Type,ManagerHelper.GetGameDataManager().GetPlayerInfo().Level);
			
			expLined = playerUpgradedate.MaxExp;
			GetInstance().AddPlayerDiamond(playerUpgradedate.Diamond);
			GetInstance().AddPlayerPow(playerUpgradedate.Power);
		}
		// The task check, data-change notice and GetExp event run on every call that passes the
		// early return, even when no level was gained.
		TaskDataManager.GetInstance().LevelCheck();
		DataChangeSystem.SetPlayerInfo("PlayerLevelTaskReward");
		EventCustom e = new EventCustom("GetExp");

		EventDispatcher.GetInstance().DispatchEvent(e);
	}

	public int GetPropSkillNum(int type)
	{
		// Unknown types return 0, the same as an empty counter.
		int result = 0;
		switch (type) 
		{
		case 1:
			result = ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk1 ;
			break;
		case 2:
			result = ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk2 ;
			break;
		case 3:
			result = ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk3 ;
			break;
		case 4:
			result = ManagerHelper.GetGameDataManager().GetPlayerInfo().PropSk4 ;
			break;
		default:
			break;
		}

		return result;
	}

	public void AddUpgradeOptionLevel(int type)
	{
		// The int is cast to UpgradeOptionType; only FoodSpeed and FoodMax also send a Food tech
		// notice, and values outside the cases change nothing.
		switch ((UpgradeOptionType)type) 
		{
		case UpgradeOptionType.FoodSpeed:
			ManagerHelper.GetGameDataManager().GetPlayerInfo ().UpSpLv ++;
			DataChangeSystem.SetTechnologInfo("Food");
			break;
		case UpgradeOptionType.FoodMax:
			ManagerHelper.GetGameDataManager ().GetPlayerInfo ().UpMaxLv ++;
			DataChangeSystem.SetTechnologInfo ("Food");
			break;
		case UpgradeOptionType.SkillAtk :
			ManagerHelper.GetGameDataManager().GetPlayerInfo ().UpSkLv ++;
			break;
		case UpgradeOptionType.CityHp :
			ManagerHelper.GetGameDataManager ().GetPlayerInfo ().UpCityLv ++;
			break;
		case UpgradeOptionType.FoodObtain :
			ManagerHelper.GetGameDataManager().GetPlayerInfo ().UpPlLv ++;
			break;
		case UpgradeOptionType.SkillCD :
			ManagerHelper.GetGameDataManager ().GetPlayerInfo ().UpCdLv ++;
			break;
		case UpgradeOptionType.SoldierAtk :
			ManagerHelper.GetGameDataManager ().GetPlayerInfo ().UpAtkLv ++;
			break;
		case UpgradeOptionType.SoldierHp :
			ManagerHelper.GetGameDataManager ().GetPlayerInfo ().UpPoLv ++;
			break;
		default :
			break;
		}
	}

	public int GetUpgradeOptionLevel(UpgradeOptionType type)
	{
		// Read counterpart of AddUpgradeOptionLevel over the same fields; unknown types give 0.
		int value = 0;
		switch (type) 
		{
		case UpgradeOptionType.FoodSpeed:
			value = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpSpLv;
			break;
		case UpgradeOptionType.FoodMax:
			value = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpMaxLv;
			break;
		case UpgradeOptionType.SkillAtk:
			value = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpSkLv;
			break;
		case UpgradeOptionType.CityHp:
			value = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpCityLv;
			break;
		case UpgradeOptionType.FoodObtain:
			value = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpPlLv;
			break;
		case UpgradeOptionType.SkillCD:
			value = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpCdLv;
			break;
		case UpgradeOptionType.SoldierAtk:
			value = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpAtkLv;
			break;
		case UpgradeOptionType.SoldierHp:
			value = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpPoLv;
			break;
		default:
			break;
		}

		return value;
	}
	
	public int GetBattleStageID()
	{
		return m_BattleStageID;
	}
	public void SetBattleStageID(int id)
	{
		m_BattleStageID = id;
	}

	public void SetPropSkillInBattle(List<int> propSkills)
	{
		m_BattlePropskill = propSkills;
	}
	
	public List<int> GetPropSkillInBattle()
	{
		// Creates an empty list on demand, so callers never get null even before
		// SetPropSkillInBattle.
		if(m_BattlePropskill == null)
		{
			m_BattlePropskill = new List<int>();
		}
		return m_BattlePropskill;
	}
	
	public void SetSupportData(SupportPlayer suppor)
	{
		m_supportPlayer = suppor;

	}

	public SupportPlayer GetSupportPlayer()
	{
		return m_supportPlayer;
	}
	
	//士兵数据
	public void SetPlayerSoldiers(List<PlayerSoldier> soldiers)
	{
		// Stores the roster and rebuilds both five-slot team lists from each soldier's mark and
		// teamPos, using -1 for an empty slot. teamPos must be 0 to 4. For example id 12 with mark
		// 1 and teamPos 2 gives A = [-1,-1,12,-1,-1]; a later soldier in the same slot overwrites
		// it, and soldiers with any other mark are left out.
		m_Soldiers = soldiers;
		
		int[] teamAList = new int[5]{-1,-1,-1,-1,-1};
		int[] teamBList = new int[5]{-1,-1,-1,-1,-1};
		for(int i = 0;i<soldiers.Count;i++)
		{
			if(soldiers[i].mark == TeamMark.ATeam)
			{
				teamAList[soldiers[i].teamPos] = soldiers[i].id;
			}
			else if(soldiers[i].mark == TeamMark.BTeam)
			{
				teamBList[soldiers[i].teamPos] = soldiers[i].id;
			}
		}
		// New lists replace the player info team lists entirely rather than being merged into
		// them.
		SetPlayerTemaA(new List<int>(teamAList));
		SetPlayerTemaB(new List<int>(teamBList));
	}
	public void SetPlayerTemaA(List<int> teamA)
	{

		ManagerHelper.GetGameDataManager().GetPlayerInfo().ATeamList = teamA;
	}
	public void SetPlayerTemaB(List<int> teamB)
	{
		ManagerHelper.GetGameDataManager().GetPlayerInfo().BTeamList = teamB;
	}

	public List<PlayerSoldier> GetPlayerSoldiers()
	{
		return m_Soldiers;
	}
	public Fight.TreasureAddition GetTreasureAddition()
	{
		// Built from the current treasure list on each call, so fragment changes show up in later
		// results.
		return Fight.TreasureAddition.Create (m_Treasures);
	}
	
	public void SetTreasures(List<TreasureIntData> treasures)
	{
		m_Treasures = treasures;
	}
	
	public List<TreasureIntData> GetTreasures()
	{
		return m_Treasures;
	}

	public void SetFriendTreasures(List<TreasureIntData> treasures)
	{
		// Clears all three Label flags on every incoming entry before storing it; this edits the
		// passed objects.
		for(int i=0;i<treasures.Count;i++){
			treasures[i].Label1 =0;
			treasures[i].Label2 =0;
			treasures[i].Label3 =0;
		}

		m_FriendTreasures = treasures;
	}

	public List<TreasureIntData> GetFriendTreasures()
	{
		return m_FriendTreasures;
	}

	public void SetFriendCollect(FriendCollectData collect)
	{
		m_FriendCollect = collect;
	}

	public FriendCollectData GetFriendCollect()
	{
		return m_FriendCollect;
	}

	public List<TreasureIntData> FlushTreasures(int trid){
	
		// Zeroes all three Label flags on every treasure with this TrId and returns the live list.
		for(int i = 0;i<m_Treasures.Count;i++)
		{
			if(trid == m_Treasures[i].TrId)
			{
				m_Treasures[i].Label1 =0;
				m_Treasures[i].Label2 =0;
				m_Treasures[i].Label3 =0;
			}
		}
	
		return m_Treasures;
	}
	
	public void SetPlayerSoldierMark(int backId)
	{
		
		// Sets mark only; ATeamList is not changed, so the team slots update only through
		// SetPlayerSoldiers or UpdateSoldierTeam.
		for(int i=0;i<m_Soldiers.Count;i++){
		if(backId==m_Soldiers[i].id){
			m_Soldiers[i].mark = TeamMark.ATeam;
		}
		}
	}
		public void SetPlayerSoldierMarkFalse(int backId)
	{
		
		// Sets mark 0, which GetSoldiersInTeam and RemoveSoldier treat as not in any team.
		for(int i=0;i<m_Soldiers.Count;i++){
		if(backId==m_Soldiers[i].id){
			m_Soldiers[i].mark = 0;
		}
		}
	}
	
	public List<TreasureIntData> FlushPieceTreasures(int id){
	
		// The else-if chain clears at most one Label per treasure: the first slot, in order 1, 2,
		// 3, whose fragment id equals id.
		for(int i = 0;i<m_Treasures.Count;i++)
		{
			if(id == m_Treasures[i].Fr1Id)
			{
				m_Treasures[i].Label1 =0;
			}else if(id == m_Treasures[i].Fr2Id)
			{
				m_Treasures[i].Label2 =0;
			}else if(id == m_Treasures[i].Fr3Id)
			{
				m_Treasures[i].Label3 =0;
			}
		}

		return m_Treasures;
	}
	
	public void AddTreasureFragment(int id)
	{
		// Places a fragment into the treasure entry for its TrId, in the slot chosen by its
		// BaseId. It adds a new entry when no entry has that TrId, then recomputes every entry's
		// Num.
		FeatureManager.GetInstance().SetMeetCondition(Feature.Treasure,true);
		int baseid = (SQLiteDataManager.GetInstance ()).GetTreasureFragmentData (id).BaseId;
		int trId = (SQLiteDataManager.GetInstance ()).GetTreasureFragmentData (id).TrId;
	
		bool hasMatch  = false;
	
		// Slot from BaseId modulo 3: remainder 1 goes to Fr1Id, 2 to Fr2Id and 0 to Fr3Id; BaseId
		// 7 goes to slot 1 and BaseId 9 to slot 3.
		int fragmentSlot = baseid % 3;
		if (m_Treasures != null && m_Treasures.Count > 0) {			
			for (int j=0; j<m_Treasures.Count; j++) {
			
				// -100 means no held fragment shares this BaseId; -1 in a fragment slot means the
				// slot is empty.
				int tempBaseId = -100;
			
				// Scans every slot of every treasure, not just entry j. tempBaseId becomes baseid
				// if any held fragment has the same BaseId, so the result is the same for each j.
				for(int k= 0;k< m_Treasures.Count;k++){
					TreasureIntData tempdata = m_Treasures[k];
					if(tempdata.Fr1Id != -1){
				
						int tempbase = (SQLiteDataManager.GetInstance ()).GetTreasureFragmentData (tempdata.Fr1Id).BaseId;
						tempBaseId =(baseid==tempbase)?baseid:tempBaseId;
					}
			
					if(tempdata.Fr2Id != -1){
			
						int tempbase2 =(SQLiteDataManager.GetInstance ()).GetTreasureFragmentData (tempdata.Fr2Id).BaseId;
						tempBaseId =(baseid==tempbase2)?baseid:tempBaseId;
					}
			
					if(tempdata.Fr3Id != -1){
			
						int tempbase3 =(SQLiteDataManager.GetInstance ()).GetTreasureFragmentData (tempdata.Fr3Id).BaseId;
						tempBaseId =(baseid==tempbase3)?baseid:tempBaseId;
					}
				}
			
				// Every entry whose TrId matches is updated, not just the first; hasMatch
				// records that at least one match exists.
				if (trId == m_Treasures [j].TrId) {

					hasMatch = true;
				
					// When a fragment with the same BaseId is already held, the id is written
					// without raising the Label flag; otherwise the slot's Label is set to 1
					// together with the id.
					if(tempBaseId == baseid)
					{
					
						if(fragmentSlot == 1)
						{
						
							m_Treasures[j].Fr1Id = id;
													
						}else if(fragmentSlot == 2)
						{
						
							m_Treasures[j].Fr2Id = id;
												
						}else if(fragmentSlot==0){
						
							m_Treasures[j].Fr3Id = id;
						}
					}else{
						if(fragmentSlot == 1)
						{
						
							m_Treasures[j].Fr1Id = id;
							m_Treasures[j].Label1 =1;
						
						}else if(fragmentSlot == 2)
						{
						
							m_Treasures[j].Fr2Id = id;
							m_Treasures[j].Label2 =1;
						
						}else if(fragmentSlot==0){
						
							m_Treasures[j].Fr3Id = id;
							m_Treasures[j].Label3 =1;
						}
					}
				}
		
			}	
			// No entry has this TrId, so a new one is appended with only the chosen slot filled
			// and flagged, and the other two slots set to -1.
			if(hasMatch == false){
				hasMatch = false;
				TreasureIntData tempData = new TreasureIntData ();
				tempData.TrId = (SQLiteDataManager.GetInstance ()).GetTreasureFragmentData (id).TrId;
				if(fragmentSlot == 1){
					
					tempData.Fr1Id = id;
					tempData.Fr2Id = -1;
					tempData.Fr3Id = -1;
					tempData.Label1 = 1;
					tempData.Label2 = 0;
					tempData.Label3 = 0;
					
				}else if(fragmentSlot == 2){
					
					tempData.Fr1Id = -1;
					tempData.Fr2Id = id;
					tempData.Fr3Id = -1;
					tempData.Label1 = 0;
					tempData.Label2 = 1;
					tempData.Label3 = 0;
					
				}else if(fragmentSlot==0){
					
					tempData.Fr1Id = -1;
					tempData.Fr2Id = -1;
					tempData.Fr3Id = id;
					tempData.Label1 = 0;
					tempData.Label2 = 0;
					tempData.Label3 = 1;
				}
				m_Treasures.Add(tempData);
			}
		} else {
			// Null or empty treasure list: a new list is created holding the single new entry,
			// built the same way as above.
			TreasureIntData tempData = new TreasureIntData ();
			m_Treasures =new List<TreasureIntData>();
			tempData.TrId = (SQLiteDataManager.GetInstance ()).GetTreasureFragmentData (id).TrId;
			if(fragmentSlot == 1){
				
				tempData.Fr1Id = id;
				tempData.Fr2Id = -1;
				tempData.Fr3Id = -1;
				tempData.Label1 = 1;
				tempData.Label2 = 0;
				tempData.Label3 = 0;
				
			}else if(fragmentSlot == 2){
				
				tempData.Fr1Id = -1;
				tempData.Fr2Id = id;
				tempData.Fr3Id = -1;
				tempData.Label1 = 0;
				tempData.Label2 = 1;
				tempData.Label3 = 0;
				
			}else if(fragmentSlot==0){
				
				tempData.Fr1Id = -1;
				tempData.Fr2Id = -1;
				tempData.Fr3Id = id;
				tempData.Label1 = 0;
				tempData.Label2 = 0;
				tempData.Label3 = 1;
			}
			m_Treasures.Add(tempData);
		}
		// Star values are looked up through the DB data manager. An entry with any empty slot gets
		// Num 0 and moves on; the continue skips the remaining lookups.
		int tempA =0;
		int tempB = 0;
		int tempC = 0;
		for(int i=0;i<m_Treasures.Count;i++){

			if(m_Treasures[i].Fr1Id != -1)
				tempA = (ManagerHelper.GetDBDataManager()).GetTreasureFragmentData(m_Treasures[i].Fr1Id).Star;


				
			else{
				m_Treasures[i].Num = 0;
				continue;
			}
			if(m_Treasures[i].Fr2Id != -1)
				tempB = (ManagerHelper.GetDBDataManager()).GetTreasureFragmentData(m_Treasures[i].Fr2Id).Star;
			else{
				m_Treasures[i].Num = 0;
				continue;
			}
			if(m_Treasures[i].Fr3Id != -1)
				tempC = (ManagerHelper.GetDBDataManager()).GetTreasureFragmentData(m_Treasures[i].Fr3Id).Star;
			else{
				m_Treasures[i].Num = 0;
				continue;
			}
			// With all three slots filled, Num is the star sum over 9, rounded to 2 places; stars
			// 3, 4 and 5 give 12 / 9 = 1.33.
			m_Treasures[i].Num = Math.Round((tempA+tempB+tempC)/9d,2);

		}
	}
	
	public List<PlayerSoldier> GetSoldiersInTeam()
	{
		// Never returns null: a new list holds the A and B team soldiers in roster order, and it
		// stays empty when no roster is loaded.
		List<PlayerSoldier> soldiersInTeam = new List<PlayerSoldier>();
		if(m_Soldiers == null)
		{
			return soldiersInTeam;
		}
		
		for(int i = 0;i<m_Soldiers.Count;i++)
		{
			if(m_Soldiers[i].mark == TeamMark.ATeam||m_Soldiers[i].mark == TeamMark.BTeam )
			{
				soldiersInTeam.Add(m_Soldiers[i]);
			}
		}
		return soldiersInTeam;
	}
	
	public List<PlayerSoldier> GetSortedSoldiers(SoldierSortBase sortBase,SortMode sortMode)
	{
		if(m_Soldiers == null)
		{
			return null;
		}
		
		// Sorts m_Soldiers in place and returns that same list. Each comparer puts the larger key
		// first and breaks ties by the larger base Id, so the roster's stored order changes for
		// every other caller too.
		switch (sortBase) {
		case SoldierSortBase.Star:
			m_Soldiers.Sort(delegate(PlayerSoldier x, PlayerSoldier y) {
				if(y.star != x.star)
					return y.star - x.star;
				else
					return y.GetBaseData().Id - x.GetBaseData().Id;});
			break;
		case SoldierSortBase.Level:
			m_Soldiers.Sort(delegate(PlayerSoldier x, PlayerSoldier y) {
				if(y.lv != x.lv)
					return y.lv - x.lv;
				else
					return y.GetBaseData().Id - x.GetBaseData().Id;});
			break;
		case SoldierSortBase.Food:
			m_Soldiers.Sort(delegate(PlayerSoldier x, PlayerSoldier y) {
				if(y.Food != x.Food)
					return (int)(y.Food - x.Food);
				else
					return y.GetBaseData().Id - x.GetBaseData().Id;});
			break;
		case SoldierSortBase.ID:
			m_Soldiers.Sort(delegate(PlayerSoldier x, PlayerSoldier y) {
				if(y.id != x.id)
					return y.id - x.id;
				else
					return y.GetBaseData().Id - x.GetBaseData().Id;});
			break;
		case SoldierSortBase.Special:
			m_Soldiers.Sort(delegate(PlayerSoldier x, PlayerSoldier y) {
				if(y.GetModelData().Type!= x.GetModelData().Type)
					return y.GetModelData().Type - x.GetModelData().Type;
				else
					return y.GetBaseData().Id - x.GetBaseData().Id;});
			break;
		default:
			break;
		}
		// Reversing the larger-first order makes SortMode.Descending yield smallest-first; an
		// unlisted sortBase leaves the order unchanged but can still be reversed here.
		if(sortMode == SortMode.Descending)
		{
			m_Soldiers.Reverse();
		}
		
		
		
		return m_Soldiers;
	}
	
	public PlayerSoldier GetSoldier(long id)
	{
		// The long id is compared against each soldier's id; the first match is returned, or null.
		for(int i = 0;i<m_Soldiers.Count;i++)
		{
			if(m_Soldiers[i].id == id)
			{
				return m_Soldiers[i];
			}
		}
		
		return null;
	}
	
	public bool GetTaskSoldier(int Dbid, int level)
	{
		// True when any soldier has this base Id at this level or higher, for example Dbid 7 at
		// level 10 or above.
		for(int i = 0;i<m_Soldiers.Count;i++)
		{
			if(m_Soldiers[i].GetBaseData().Id == Dbid&&m_Soldiers[i].lv >= level)
			{
				return true;
			}
		}
		return false;
		
	}
	
	public void UpdateSoldierTeam(int index,int value)
	{
		// index is 1-based, so index 1 writes ATeamList[0]; only the A team list is touched, and
		// nothing happens while it is null.
		if(ManagerHelper.GetGameDataManager().GetPlayerInfo().ATeamList != null)
		{
			ManagerHelper.GetGameDataManager().GetPlayerInfo().ATeamList[index-1] = value;
		}
	}
	
	public PlayerSoldier GetSoldierByBaseID(int baseId)
	{
		for(int i = 0;i<m_Soldiers.Count;i++)
		{
			// Returns the first soldier with this baseID and logs its Food value.
			if(m_Soldiers[i].baseID == baseId)
			{
				Debug.Log("m_Soldiers [i].food = "+m_Soldiers[i].Food);
				return m_Soldiers[i];
			}
		}
		return null;
	}
	
	public void AddSoldier(PlayerSoldier soldier)
	{
		if(soldier == null)
		{
			return;
		}
		Debug.Log ("AddSoldier");
	}
	
	public void RemoveSoldier(int id)
	{
		// Team slots are cleared through RemoveSoldierFromTeam before the soldier leaves the
		// roster; an unknown id only logs a message.
		PlayerSoldier soldier = GetSoldier(id);
		if(soldier != null)
		{
			if(soldier.mark == TeamMark.ATeam || soldier.mark == TeamMark.BTeam)
			{
				RemoveSoldierFromTeam(id);
			}
			
			m_Soldiers.Remove(soldier);
		}
		else
		{
			Debug.Log("Can not find soldier!----->ID:"+id);
		}
	}
	
	public void RemoveSoldierFromTeam(int id)
	{
		
		
		
		
		// Sets every ATeamList slot holding this id to -1, leaving the list length unchanged.
		for(int i = 0;i<ManagerHelper.GetGameDataManager().GetPlayerInfo().ATeamList.Count;i++)
		{
			//not -1
			if(ManagerHelper.GetGameDataManager().GetPlayerInfo().ATeamList[i] != -1 && ManagerHelper.GetGameDataManager().GetPlayerInfo().ATeamList[i] == id)
			{
				ManagerHelper.GetGameDataManager().GetPlayerInfo().ATeamList[i] = -1;
			}
		}
	}
	
	public MonsterBase GetMonster(int id)
	{
		return  (SQLiteDataManager.GetInstance()).GetMonsterData(id);
	}
	public PlayerSoldier FindSoldier(int id)
	{
		for(int i=0;i<m_Soldiers.Count;i++)
		{
			if(m_Soldiers[i].id == id)
			{
				return m_Soldiers[i];
			}
		}
		return null;
	}
	
	
	
	//普通副本数据
	public void SetPlayerCopiesData(PlayerCopiesData data)
	{
		// Drops the first entry whose copiesId is 0, then keeps the data object itself. This edits
		// the caller's star list.
		for(int i=0;i<data.star.Count;i++){
			if(data.star[i].copiesId == 0)
			{
				data.star.Remove(data.star[i]);
				break;
			}
		}
		m_copiesData = data;
	}
	
	public List<int> GetNormalCopiesChapterData()
	{
		// Needs SetPlayerCopiesData to have run, since m_copiesData is read with no null check;
		// SetNormalCopiesChapterData appends to this same list.
		return m_copiesData.chapter;
	}
	
	public void SetNormalCopiesChapterData(int chapid)
	{
		m_copiesData.chapter.Add(chapid);
	}
	
	public List<NormalCopiesData> GetNormalCopiesData()
	{
		if (m_copiesData != null) 
		{
						return m_copiesData.star;
				}
		return null;
		
	}

	public int GetNormalCopiesTotalStarData(int chapId)
	{
		// Sums stars by list position, assuming 15 copies per chapter stored one after another.
		// chapId 2 covers indices 15 to 29; with only 20 entries it sums 15 to 19, and a chapter
		// past the end gives 0.
		int copiesCount = 15;
		int begin = copiesCount * (chapId - 1);
		int total = 0;
		if (m_copiesData != null) 
		{
			if(m_copiesData.star.Count == 0)
			{
				return 0;
			}
			for (int i = begin; i < m_copiesData.star.Count;i ++) 
			{
				if(i==(begin + copiesCount))
				{
					return total;
				}
				total += m_copiesData.star[i].star;
			}
			return total;
		}
		
		return 0;
	}
	public void SetNormalCopiesData(int id,int star)
	{
		// Keeps the best result: a lower or equal star count never replaces a stored one, and an
		// unknown id is appended as a new entry. The append path needs m_copiesData to be
		// non-null.
		NormalCopiesData copy = GetNormalCopiesData (id);
		if (copy != null) 
		{
			if(copy.star < star)
			{
				copy.star = star;
			}
		} 
		else
		{
			copy = new NormalCopiesData ();
			copy.copiesId = id;
			copy.star = star;
			if(m_copiesData.star == null)
			{
				m_copiesData.star = new List<NormalCopiesData>();
			}
			m_copiesData.star.Add(copy);
		}
	}
	public NormalCopiesData GetNormalCopiesData(int id)
	{
		// Returns null when no copy data is loaded or when no entry has this copiesId.
		if(m_copiesData == null || m_copiesData.star == null)
		{
			return null;
		}
		for(int i=0;i<m_copiesData.star.Count;i++)
		{
			if(m_copiesData.star[i].copiesId == id)
			{
				return m_copiesData.star[i];
			}
		}
		return null;
	}
	
	//特殊副本数据
	public SpecialInfoData GetSpecialInfoData(int id)
	{
		// Finds the special chapter entry by chapter number, or null.
		if(m_copiesData == null)
		{
			return null;
		}
		for(int i=0;i<m_copiesData.specialInfo.Count;i++)
		{
			if(m_copiesData.specialInfo[i].chapter == id)
			{
				return m_copiesData.specialInfo[i];
			}
		}
		return null;
	}
	
	public SpecialCopiesData GetSpecialCopiesData(int copiesId)
	{
		if(m_copiesData == null)
		{
			return null;
		}
		
		// Searches the entries of every special chapter and returns the first with this copiesId.
		for(int i=0;i<m_copiesData.specialInfo.Count;i++)
		{
			for(int j=0;j<m_copiesData.specialInfo[i].entry.Count;j++)
			{
				if(m_copiesData.specialInfo[i].entry[j].copiesId == copiesId)
				{
					return m_copiesData.specialInfo[i].entry[j];
				}
			}
		}
		return null;
	}
	
	public void SetPromoteSoldier(PlayerSoldier pSoldier)
	{
		// Holds whichever soldier was last set for promotion until it is replaced; nothing here
		// clears it.
		promotingSoldier = pSoldier;
	}

	public PlayerSoldier GetPromoteSoldier()
	{
		return promotingSoldier;
	}

	public PlayerSoldier GetSettleSolider(int backId)
	{
		// Same lookup as GetSoldier by id; returns null when absent.
		for (int i = 0;i < m_Soldiers.Count;i++)
		{
			if(m_Soldiers[i].id==backId){
				return m_Soldiers[i];
			}
		}
		
		return null;
	}

	public void AddPlayerTypeItem(int backId,int baseId,int num){
		
		// Adds num to the first item whose ItemId is baseId. When none matches, it appends a new
		// ItemData using backId as Id and takes Star and Type from the database item base. The
		// flag ends true only when a non-empty list had no match, and the Count check covers the
		// empty list.
		List<ItemData> tempIteamData = ManagerHelper.GetGameDataManager().GetItemList();
		bool isNotSigne = false;
		for(int i=0;i<tempIteamData.Count;i++)
		{
			
			if(tempIteamData[i].ItemId == baseId)
			{
				tempIteamData[i].Num += num;
				isNotSigne = false;
				break;
			}else{
				isNotSigne = true;
			}
		}
		if(isNotSigne || tempIteamData.Count == 0){
		
			ItemData SignleItemData = new ItemData();
			ItemBase itemBase = ManagerHelper.GetDBDataManager().GetItemBase(baseId);
			SignleItemData.Id = backId;
			SignleItemData.ItemId = baseId;
			SignleItemData.Num =num;
			SignleItemData.Star =itemBase.Star;
			SignleItemData.Type = itemBase.Type;
			tempIteamData.Add(SignleItemData);		
		}
	}

	public void AddPlayerItemCount(int itemId, int count){
		// Takes the matching item out of the list, adds count, and puts it back at the end only if
		// Num stays above zero. A count that brings it to zero or below deletes the item, and an
		// itemId not in the list changes nothing.
		List<ItemData> tempIteamData = ManagerHelper.GetGameDataManager().GetItemList();
		ItemData it = null;
		for(int i=0;i<tempIteamData.Count;i++) {
			if(tempIteamData[i].ItemId == itemId){
				it = tempIteamData[i];
				tempIteamData.Remove(tempIteamData[i]);
			}
		}
		if(it != null) {
			it.Num += count;
			if(it.Num > 0) {
				tempIteamData.Add(it);
			}
		}
	}
}
