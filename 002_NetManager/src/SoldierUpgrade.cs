/*
 * Table row giving a level's experience and total experience.
 */
using UnityEngine;
using LuaFramework;

public class SoldierUpgrade{
	public int Id{ get; set;}
	public int Exp{ get; set;}
	public int TotalExp{ get; set;}
}
