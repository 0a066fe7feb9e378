/*
 * Holds one soldier's data row and builds object lists from two of its encoded fields when asked.
 * The semicolon-separated Family string becomes family records, and the four Set slots become
 * skill records; both are looked up through the DB data manager. Each list is built on the first
 * call and then cached, so later changes to Family or the Set fields do not alter a list that was
 * already returned.
 */
using System;
using System.Collections.Generic;

public class SoldierBase : SoldierBaseDB
{
    public Int32 BaseId { get; set; }
    public string Prefix { get; set; }
    public string Name { get; set; }
    public Int32 Star { get; set; }
    public Int32 MaxLv { get; set; }
    public Int32 MaxStar { get; set; }
    public Int32 Food { get; set; }
    public Double CD { get; set; }
    public Int32 FoodStep { get; set; }
    public Int32 ProExp { get; set; }
    public Int32 SkillId { get; set; }
    public Int32 Item1Id { get; set; }
    public Int32 Num1 { get; set; }
    public Int32 Item2Id { get; set; }
    public Int32 Num2 { get; set; }
    public Int32 Item3Id { get; set; }
    public Int32 Num3 { get; set; }
    public Int32 Item4Id { get; set; }
    public Int32 Num4 { get; set; }
    public Int32 Item5Id { get; set; }
    public Int32 Num5 { get; set; }
    public Int32 StarGold { get; set; }
    public Int32 Diamond { get; set; }
    public Int32 Show { get; set; }
    public Int32 Set1 { get; set; }
    public Int32 Set1Star { get; set; }
    public Int32 Set2 { get; set; }
    public Int32 Set2Star { get; set; }
    public Int32 Set3 { get; set; }
    public Int32 Set3Star { get; set; }
    public Int32 Set4 { get; set; }
    public Int32 Set4Star { get; set; }
    public string Family { get; set; }
    
    private List<SoldierFamilyDB> FamilyList = null;

    /// <summary>
    /// A Family of "-1" gives an empty list. Otherwise "3;7", for example, splits into ids 3 and 7
    /// and adds one lookup result per id in that order. A part that is not an integer, including an
    /// empty part, makes Convert.ToInt32 throw.
    /// </summary>
    public List<SoldierFamilyDB> GetFamilyList()
    {
        if(null == FamilyList)
        {
            FamilyList = new List<SoldierFamilyDB>();
            if(Family != "-1")
            {
                string[] familys =this.Family.Split(new char[] { ';' });
                for(int i = 0;i < familys.Length;i++)
                {
                    int id = System.Convert.ToInt32(familys[i]);
                    FamilyList.Add(ManagerHelper.GetDBDataManager().GetSoldierFamilyData(id));
                }
            }
        }
        return FamilyList;
    }

    private List<SkillDB> SkillList = null;
    /// <summary>
    /// Only slots with a positive id are looked up. For example, Set1=12, Set2=0, Set3=5, Set4=0
    /// gives a two-item list in slot order. The SetStar fields are not used here.
    /// </summary>
    public List<SkillDB> GetSkillList() 
    {
        if(null == SkillList)
        {
            SkillList = new List<SkillDB>();
            
            if (Set1 > 0)
            {
                SkillList.Add(ManagerHelper.GetDBDataManager().GetSkillInfo(Set1));
            }
            if (Set2 > 0)
            {
                SkillList.Add(ManagerHelper.GetDBDataManager().GetSkillInfo(Set2));
            }
            if (Set3 > 0)
            {
                SkillList.Add(ManagerHelper.GetDBDataManager().GetSkillInfo(Set3));
            }
            if (Set4 > 0)
            {
                SkillList.Add(ManagerHelper.GetDBDataManager().GetSkillInfo(Set4));
            }
        }

        return SkillList;
    }
}
