/*
 * Soldier level row holding level, experience cap, diamond and power figures.
 */
using UnityEngine;

public class SoldierExpInfo{
	public int Diamond{ get; set;}
	public int Id{ get; set;}
	public int Level{ get; set;}
	public int MaxExp{ get; set;}
	public int PType{ get; set;}
	public int Power{ get; set;}
}
