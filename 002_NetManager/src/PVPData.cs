/*
 * Data shapes for PVP and roulette: server payloads, a roulette table row, and RouletteData, which
 * turns a server roulette payload into table rows. The TrackPVP classes describe a track battle's
 * players, towers, soldier cards, live entities, and state and damage updates. The Net classes
 * carry soldier placement, expressions, special copies purchases and settlement.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetBuySpecialTimes{
	public int CopiesId{get; set;}
	public int Diamond{get; set;}
	public int HasEnt{get; set;}
	public int BuyCount{get; set;}
}

//轮盘数据库
public class RouletteDataDB {
	public int Id { get;set; }
	public int ItemType { get;set; }
	public int ItemId { get;set; }
	public int ItemNum { get;set; }
}

//轮盘转动 网络数据
public class NetRouletteData
{
	public int OpenTime { get;set; }
	public List<int> Items { get;set; }
	public List<int> GetItems { get;set; }
}

//轮盘转动 网络数据
public class NetTurnRouletteData
{
	public int ItemId { get; set; }
	public int Diamond { get; set; }
}

//轮盘数据
public class RouletteData 
{
	public int OpenTime { get;set; }
	public List<RouletteDataDB> Items { get;set; }
	public List<int> GetItems { get;set; }

	/// <summary>
	/// Returns the built object when Init succeeds, otherwise null; Init as shown always returns
	/// true.
	/// </summary>
	public static RouletteData Create (NetRouletteData data)
	{
		RouletteData cell = new RouletteData ();
		
		if (cell != null && cell.Init (data)) {
			return cell;
		}
		
		return null;
	}
	
	public bool Init (NetRouletteData data)
	{
		this.OpenTime = data.OpenTime;
		// GetItems is assigned by reference, so later changes to the payload's list also show
		// here.
		this.GetItems = data.GetItems;
		this.Items = new List<RouletteDataDB> ();

		RouletteDataDB rouletteItemData = null;
		// Each item id is resolved through the DB data manager, and ids with no row are dropped.
		// Items can therefore be shorter than data.Items: ids 3, 99, 5 with no row for 99 give two
		// entries, for 3 and 5, in that order.
		for (int i = 0; i < data.Items.Count; i++) {
			rouletteItemData = ManagerHelper.GetDBDataManager ().GetRouletteData (data.Items [i]);
			if( rouletteItemData != null ){
				this.Items.Add (rouletteItemData);
			}
		}
		return true;
	}
}

//数据轨迹 网络数据
public class TrackPVPBattleData{
	public int BattleId{ get; set; }
	public List<TrackPVPPlayerData> Players{ get; set; }
}

public class TrackPVPPlayerData{
	public int Id{ get; set; }
	public int HeadId{ get; set; }
	public string Name{ get; set; }
	public int Level{ get; set; }
	public int LevelType{ get; set; }
	public int Country{ get; set; }
	public int Score{ get; set; }
	public int Grade{ get; set; }
	public int Rank{ get; set; }
	public int Food{ get; set; }
	public int MaxFood{ get; set; }
	public int FoodSpeed{ get; set; }	
	public TrackPVPTower Tower{ get; set; }
	public List<TrackPVPSoldierData> Soldiers{ get; set; }
}

public class TrackPVPTower{
	public int Id{ get; set; }
	public int X{ get; set; }
	public int Y{ get; set; }
	public int Camp{ get; set; }
	public int MaxHP{ get; set; }
}

public class TrackPVPSoldierData{
	public int Id{ get; set; }
	public int KeyId{ get; set; }
	public int Level{ get; set; }
	public int Evolve{ get; set; }
	public int FoodCost{ get; set; }
}

public class TrackPVPEntity{
	public int Id{ get; set; }
	public int KeyId{ get; set; }
	public int X{ get; set; }
	public int Camp{ get; set; }
	public int CurHP{ get; set; }
	public int MaxHP{ get; set; }
	public int Atk{ get; set; }
	public double AtkSpeed{ get; set; }
	public int MoveSpeed{ get; set; }
	public double Crit{ get; set; }
	public double CritHurt{ get; set; }
	public double Dodge{ get; set; }
	public int AtkDis{ get; set; }
}

//轨迹状态 网络数据
public class TrackPVPEntityState{
	public int Id{ get; set; }
	public int TrackLine{ get; set; }	
	public int Camp{ get; set; }	
	public string State{ get; set; }	
	public int PosX{ get; set; }	
	public int TargetId{ get; set; }	
}

//轨迹伤害 网络数据
//可以简化成 所有的伤害 都是算作AttackId 攻击了Id
public class TrackPVPEntityDamage{
	public int Id{ get; set; } 
	public int TrackLine{ get; set; }	
	public int Camp{ get; set; }	
	public int PosX{ get; set; }	
	public int DamageType{ get; set; }	
	public int Damage{ get; set; }	
	public int CurHP{ get; set; } 
	public int AttackId{ get; set; }
}

//放兵
public class NetPutDownSoldier {
	public int PlayerId{ get; set; }
	public float PlayerFood{ get;set; }
	public int TrackLine{ get; set; }
	public int SoldierId{ get; set; }
	public TrackPVPEntity Entity{ get; set; }
	public TrackPVPSoldierData NextSoldier{ get; set; }
}

//放表情
public class NetPutExpression {
	public int PlayerId{ get; set; }
	public int ExpressId{ get; set; }
}

//pvp结算
public class NetPVPSettlement {
	public int Id{get;set;}
	public int Score{get;set;}
	public int AddScore{get;set;}
	public int Grade{get;set;}
	public int IsWin{get;set;}
	public int Rank{get;set;}
	public int RankGold{get;set;}
	public int RankWinNum{get;set;}
	public NetSettleData SettleData{get;set;}
}
