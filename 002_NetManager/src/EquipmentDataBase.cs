/*
 * Plain equipment records. EquipmentDataDB is a base table row with up to three attribute slots,
 * each with a start value and per-level growth. EquipmentUpgradeDB is an upgrade row keyed by
 * level and star. The Net classes carry server payloads for owning, selling, wearing, upgrading
 * and transferring equipment.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentDataDB{
	public int Id{ get; set;}
	public string Name{ get; set;}
	public int Icon{ get; set;}
	public int Parts{ get; set;}
	public int Price{ get; set;}
	public int MaxLv{ get; set;}
	public int Star{ get; set;}
	/// <summary>
	/// EquipmentData skips a slot whose key is "-1"; otherwise the slot's value is ValueN plus
	/// GrowthN times the level.
	/// </summary>
	public string Attributes1{ get; set;}
	public double Value1{ get; set;}
	public double Growth1{ get; set;}
	public string Attributes2{ get; set;}
	public double Value2{ get; set;}
	public double Growth2{ get; set;}
	public string Attributes3{ get; set;}
	public double Value3{ get; set;}
	public double Growth3{ get; set;}
	public string Desc{ get; set;}
}

public class EquipmentUpgradeDB{
	public int Id{ get; set;}
	public int Level{ get; set;}
	public int Star{ get; set;}
	/// <summary>
	/// GetUpgradeLevel compares this with the current level's Exp plus gained experience to find
	/// the level reached.
	/// </summary>
	public int Exp{ get; set;}
	public int CostType{get; set;}
	public string Cost{ get; set;}
	public int Colour{ get; set;}
	public int TranCost{ get; set;}
}



public class NetEquipmentData{
	public int Id{ get; set;}
	public int KeyId{ get; set;}
	public int Level{ get; set;}
	public int SoldierId{ get; set;}
}

public class NetSellEquipment{
	public int EquipmentId{get;set;}
	public int Gold{ get; set;}
}

public class NetWearEquipment{
	public int SoldierId{get;set;}
	public int EquipmentId{ get; set;}
}

public class NetDeleteItem{
	public int ItemId{get;set;}
	public int ItemNum{ get; set;}
}

public class NetUpgradeEquipment{
	public int EquipmentId{get;set;}
	public int Level{ get; set;}
	public int Gold{ get; set;}
	public List<NetDeleteItem> DeleteItems{ get; set;}
}

public class NetTransferEquipment{
	public int EquipmentId{ get; set;}
	public int Level{ get; set;}
	public int TargetId{get;set;}
	public int TargetLevel{ get; set;}
	public int Gold{ get; set;}
}
