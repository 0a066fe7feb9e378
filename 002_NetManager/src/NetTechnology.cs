using UnityEngine;

/// <summary>
/// Each Up*Lv field holds one tech line's level; unset reads zero.
/// </summary>
public class NetTechnology
{
	public int UpSpLv{ get; set; } //地图
	public int UpMaxLv{ get; set; } //角色满级
	public int UpSkLv{ get; set; } //乾坤袋上限
	public int UpCityLv{ get; set; } //总城
	public int UpPlLv{ get; set; } //时间中枢
	public int UpCdLv{ get; set; } //传送门
	public int UpAtkLv{ get; set; } //增加攻击力
	public int UpPoLv{ get; set; } //增加防御
}	
