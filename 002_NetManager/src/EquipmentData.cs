/*
 * Builds client-side equipment from either a server record or a new id and table key. Its base row
 * and its upgrade row come from the DB data manager, and the upgrade row is found by level and the
 * base row's Star. CalculateAttData fills m_AddAttList and must be rerun after Level changes.
 * GetUpgradeLevel works out the level that added experience reaches.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

public class EquipmentAttData{
	public string AttKey{ get; set; }
	public int	  Type{ get; set; }
	public double values{ get; set; }

	/// <summary>
	/// Returns the new object only when Init reports success, otherwise null; Init as shown always
	/// returns true.
	/// </summary>
	public static EquipmentAttData Create(string attKey, double values)
	{
		EquipmentAttData data = new EquipmentAttData();
		if( data != null && data.Init(attKey,values)){
			return data;
		}
		return null;
	}

	public bool Init(string attKey, double values)
	{
		this.AttKey = attKey;
		this.values = values;
		return true;
	}
}

public class EquipmentData {
	private EquipmentDataDB m_BaseData;
	private EquipmentUpgradeDB m_upgradeData;
	private int m_Id = -1;
	private int m_KeyId = -1;
	private int m_Type = -1;
	private int m_Level = -1;
	private int m_SoldierId = -1;
	private List<EquipmentAttData> m_AddAttList = new List<EquipmentAttData>();

	public int Id{
		get{ return m_Id; }
	}
	public int KeyId{
		get{ return m_KeyId; }
	}
	public int Type{
		get{ return m_Type; }
	}
	public int Level
	{
		get{ return m_Level; }
		set{ m_Level = value; }
	}
	public int SoldierId
	{
		get{ return m_SoldierId; }
		set{ m_SoldierId = value; }
	}

	//使用数据初始化
	public static EquipmentData Create(NetEquipmentData data)
	{
		EquipmentData equipment = new EquipmentData();
		if(equipment != null && equipment.Init(data)){
			return equipment;
		}

		return null;
	}

	//初始化 新装备
	public static EquipmentData Create(int id,int keyId)
	{
		EquipmentData equipment = new EquipmentData();
		if(equipment != null && equipment.Init(id,keyId)){
			return equipment;
		}
		
		return null;
	}

	/// <summary>
	/// Sets up a newly made piece at level 0 with SoldierId -1, the field's starting value; the
	/// base row must exist, since Parts and Star are read from it.
	/// </summary>
	public bool Init( int id,int keyId )
	{
		m_BaseData = ManagerHelper.GetDBDataManager().GetEquipmentData( keyId );
		m_Id = id;
		m_KeyId = keyId;
		m_Level = 0;
		m_SoldierId = -1;
		m_Type = m_BaseData.Parts;
		m_upgradeData = ManagerHelper.GetDBDataManager().GetEquipmentUpgradeData( m_Level,m_BaseData.Star );
		return true;
	}
	
	/// <summary>
	/// Copies id, key, level and soldier from the server record, then resolves the same base and
	/// upgrade rows as the other Init.
	/// </summary>
	public bool Init( NetEquipmentData data )
	{
		m_BaseData = ManagerHelper.GetDBDataManager().GetEquipmentData( data.KeyId );
		m_Id = data.Id;
		m_KeyId = data.KeyId;
		m_Level = data.Level;
		m_SoldierId = data.SoldierId;
		m_Type = m_BaseData.Parts;
		m_upgradeData = ManagerHelper.GetDBDataManager().GetEquipmentUpgradeData( m_Level,m_BaseData.Star );
		return true;
	}

	/// <summary>
	/// Rebuilds the list from the current Level, so a call after a level change replaces the old
	/// entries: Value1 10, Growth1 2.5, Level 4 gives 20.
	/// </summary>
	public void CalculateAttData()
	{
		m_AddAttList.Clear();
		if(m_BaseData.Attributes1 != "-1")
		{
			m_AddAttList.Add(EquipmentAttData.Create(m_BaseData.Attributes1,m_BaseData.Value1 + m_BaseData.Growth1 * m_Level));
		}
		if(m_BaseData.Attributes2 != "-1")
		{
			m_AddAttList.Add(EquipmentAttData.Create(m_BaseData.Attributes2,m_BaseData.Value2 + m_BaseData.Growth2 * m_Level));
		}
		if(m_BaseData.Attributes3 != "-1")
		{
			m_AddAttList.Add(EquipmentAttData.Create(m_BaseData.Attributes3,m_BaseData.Value3 + m_BaseData.Growth3 * m_Level));
		}
	}

	public EquipmentDataDB GetBaseData()
	{
		return m_BaseData;
	}

	/// <summary>
	/// The public Level setter leaves the cached row alone, so the row is fetched again when
	/// nothing is cached or its Level differs from the current one.
	/// </summary>
	public EquipmentUpgradeDB GetUpgradeData()
	{
		if( m_upgradeData == null || m_upgradeData.Level != this.Level){
			m_upgradeData = ManagerHelper.GetDBDataManager().GetEquipmentUpgradeData( m_Level,m_BaseData.Star );
		}
		return m_upgradeData;
	}

	//强化总经验
	public static int GetUpgradeLevel(int exp, int level, int maxLevel, int star)
	{
		// Adds exp to the Exp of the current level's row and returns the level just before the
		// first row, from level up to maxLevel, whose Exp is higher. For example, level 2 with Exp
		// 100 plus 50 gives 150, and rows 3 at 140 and 4 at 200 return 3. Rows not found are
		// skipped, and maxLevel is returned if no row exceeds the sum.
		EquipmentUpgradeDB data = null;
		data = ManagerHelper.GetDBDataManager().GetEquipmentUpgradeData( level,star );
		int addExp = data.Exp + exp;
		for (int i = level; i <= maxLevel; i++) {
			data = ManagerHelper.GetDBDataManager().GetEquipmentUpgradeData( i,star );
			if (data != null && data.Exp > addExp) {
				return i-1;
			}
		}
		return maxLevel;
	}
}
