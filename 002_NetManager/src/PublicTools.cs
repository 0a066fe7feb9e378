using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Helpers shared by the screens: object creation, star widgets, sprite and texture names, text,
/// the system-open gates, rewards and soldier values.
/// </summary>
public static class PublicTools
{
    #region Objects and layout

    /// <summary>
    /// Instantiates prefab under parent (none when null) at the local position pos, at scale 1.
    /// The layer is left as the prefab's.
    /// </summary>
    public static GameObject NewGameObject(GameObject prefab, Vector3 pos, GameObject parent)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void ChangeLayersRecursively(Transform trans, string layerName)
    {
        trans.gameObject.layer = LayerMask.NameToLayer(layerName);
        for (int i = 0; i < trans.childCount; i++)
        {
            ChangeLayersRecursively(trans.GetChild(i), layerName);
        }
    }

    /// <summary>
    /// Sizes the sprite from its native size to fit inside width x height, keeping its aspect
    /// ratio. A smaller sprite keeps its size unless enlarge is set.
    /// </summary>
    public static void SpriteAdapt(UISprite sprite, float width, float height, bool enlarge)
    {
        sprite.MakePixelPerfect();
        FitSprite(sprite, width, height, enlarge);
    }

    /// <summary>
    /// Shrinks the sprite from its present size to fit inside width x height, keeping its aspect
    /// ratio.
    /// </summary>
    public static void UISpriteAdapt(UISprite sprite, int width, int height)
    {
        FitSprite(sprite, width, height, false);
    }

    private static void FitSprite(UISprite sprite, float width, float height, bool enlarge)
    {
        float scale = Mathf.Min(width / sprite.width, height / sprite.height);
        if (scale < 1f || enlarge)
        {
            sprite.SetDimensions((int)(sprite.width * scale), (int)(sprite.height * scale));
        }
    }

    #endregion

    #region Stars

    public static void CreateSoldierStar(GameObject parentPosition, int starLevel)
    {
        TabController.CreateSoldierStar(parentPosition, starLevel);
    }

    /// <summary>
    /// Puts a shared "StarLevel" widget at pos under parentPosition. isNotSoldier true gives the
    /// four-star lit and dim display, false a soldier's star row (see StarLevelController).
    /// </summary>
    public static void CreateSoldierStar(GameObject parentPosition, int starLevel, Vector3 pos, bool isNotSoldier)
    {
        GameObject newStar = ReplaceStar(parentPosition, "StarLevel", pos);
        newStar.GetComponent<StarLevelController>().SetLevel(starLevel, isNotSoldier);
    }

    /// <summary>
    /// The short form: one star with the count, or the 6 to 8 star sprite (StarLevelShortController).
    /// </summary>
    public static void CreateSoldierStarShortMode(GameObject parentPosition, int starLevel)
    {
        GameObject newStar = ReplaceStar(parentPosition, "StarLevelShort", Vector3.zero);
        newStar.GetComponent<StarLevelShortController>().SetLevel(starLevel);
    }

    private static GameObject ReplaceStar(GameObject parentPosition, string prefabName, Vector3 pos)
    {
        // Only child 0 is removed. Destroy takes effect at the end of the frame, so the old star
        // still exists while the new one is added.
        if (parentPosition.transform.childCount > 0)
        {
            UnityEngine.Object.Destroy(parentPosition.transform.GetChild(0).gameObject);
        }
        GameObject starObj = ManagerHelper.GetResManager().GetSharedGameObject(prefabName);
        return NewGameObject(starObj, pos, parentPosition);
    }

    /// <summary>
    /// Up to 5 stars show that many of starList under starParent; above 5 one sprite replaces the
    /// row, "Public_stars_0" + (star - 4), as on the lottery and soldier screens.
    /// </summary>
    public static void SetSoldierStar(List<GameObject> starList, GameObject starParent, UISprite starSprite, int star)
    {
        if (star > 5)
        {
            starParent.SetActive(false);
            starSprite.gameObject.SetActive(true);
            starSprite.spriteName = "Public_stars_0" + (star - 4);
        }
        else
        {
            starParent.SetActive(true);
            starSprite.gameObject.SetActive(false);
            for (int i = 0; i < starList.Count; i++)
            {
                starList[i].SetActive(i < star);
            }
        }
    }

    #endregion

    #region Heads and icons

    /// <summary>
    /// The soldier's whole figure in the SoldierBody atlas, e.g. "Soldier_5001_body_3".
    /// </summary>
    public static string GetSoldierHeadAllName(string skl, int grade)
    {
        return skl + "_body_" + grade;
    }

    /// <summary>
    /// The soldier's head icon, e.g. "Soldier_5001_head_3" (the name the activity rewards build).
    /// </summary>
    public static string GetSoldierHeadName(string skl, int grade)
    {
        return skl + "_head_" + grade;
    }

    public static Texture GetPlayerHeadImage(int headId)
    {
        return ManagerHelper.GetResManager().LoadPlayerHeadTexture(headId.ToString());
    }

    /// <summary>
    /// The same head texture: the game keeps one set of player heads.
    /// </summary>
    public static Texture GetPlayerHeadImageNew(int headId)
    {
        return GetPlayerHeadImage(headId);
    }

    /// <summary>
    /// The head frame of a star grade, e.g. star 3 gives "Public_head_kuang_03".
    /// </summary>
    public static string GetHeadBGColor(int star)
    {
        return "Public_head_kuang_0" + star;
    }

    /// <summary>
    /// The back of a soldier figure of a star grade, as the reward lists use it.
    /// </summary>
    public static string SoldierBG(int star)
    {
        return "Instance_diyuanjiao_pinji_" + star;
    }

    public static string GetBattleItemIcon(int skIcon)
    {
        return "Prop_skill_0" + skIcon;
    }

    public static string GetTreasureFragmentIcon(int icon)
    {
        return "Treasure_icon_" + icon;
    }

    #endregion

    #region Text

    /// <summary>
    /// The colour tag of a star grade, put before a soldier's name.
    /// </summary>
    public static string GetSoldierName(int star)
    {
        return Localization.Get("soldier_color_name" + star);
    }

    public static string GetSoldierTypeDescription(int type)
    {
        return Localization.Get("soldier_type_name" + type);
    }

    /// <summary>
    /// AtkS is the time between attacks: under 1 s is fast, over 1.5 s slow.
    /// </summary>
    public static string GetSoldierAtkSpeedDescription(double atkS)
    {
        if (atkS < 1.0)
        {
            return "快";
        }
        return atkS > 1.5 ? "慢" : "中";
    }

    /// <summary>
    /// WS is the walk speed: 40 and up is fast, under 25 slow.
    /// </summary>
    public static string GetSoldierWalkSpeedDescription(double ws)
    {
        if (ws >= 40)
        {
            return "快";
        }
        return ws < 25 ? "慢" : "中";
    }

    /// <summary>
    /// Breaks str into lines of lineLength characters.
    /// </summary>
    public static string strDealWith(string str, int lineLength)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < str.Length; i += lineLength)
        {
            if (i > 0)
            {
                sb.Append("\n");
            }
            sb.Append(str.Substring(i, Math.Min(lineLength, str.Length - i)));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Under a skill: the star at which it opens.
    /// </summary>
    public static string DescDealWith(int tarStar)
    {
        return tarStar + "星开启";
    }

    /// <summary>
    /// Seconds as hh:mm:ss, the hours counting on past a day.
    /// </summary>
    public static string GetTimeStr(int time)
    {
        TimeSpan ts = TimeSpan.FromSeconds(time);
        return ((int)ts.TotalHours).ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
    }

    #endregion

    #region System gates

    /// <summary>
    /// A system is open once the player's level reaches its opensystem row; one without a row is
    /// always open. A closed one still shows when its row has WarnType 1, to say when it opens.
    /// </summary>
    public static bool IsSystemVisable(int systemId)
    {
        SystemOpenDB row = ManagerHelper.GetDBDataManager().GetSystemOpenData(systemId);
        return row == null || IsOpen(row) || row.WarnType == 1;
    }

    /// <summary>
    /// Whether the system is open; when it is not, a box tells the level that opens it.
    /// </summary>
    public static bool IsSystemOpenWithBox(int systemId)
    {
        SystemOpenDB row = ManagerHelper.GetDBDataManager().GetSystemOpenData(systemId);
        if (row == null || IsOpen(row))
        {
            return true;
        }
        UIMessageBox.ShowInfoBox(row.Level + "级开启" + row.Name);
        return false;
    }

    private static bool IsOpen(SystemOpenDB row)
    {
        return ManagerHelper.GetGameDataManager().GetPlayerInfo().Level >= row.Level;
    }

    #endregion

    #region Items and attributes

    /// <summary>
    /// Adds a reward to the player by its type: 0 power, 1 arena power, 2 diamonds, 3 gold,
    /// 4 friendship, 5 a soldier (BackId is its id), 6 battle items, 7 an item, 9 exp, 13 an
    /// equipment (BackId is its id), 14 arena currency. Other types add nothing.
    /// </summary>
    public static void AddCommonItem(CommonItem item)
    {
        PlayerDataManager player = PlayerDataManager.GetInstance();
        switch (item.Type)
        {
            case (int)EItemType.Power:
                player.AddPlayerPow(item.Num);
                break;
            case (int)EItemType.SpecialPower:
                player.AddPlayerSpPow(item.Num);
                break;
            case 2:
                player.AddPlayerDiamond(item.Num);
                break;
            case (int)EItemType.Gold:
                player.AddPlayerGold(item.Num);
                break;
            case (int)EItemType.FriendShip:
                player.AddPlayerFrindShip(item.Num);
                break;
            case (int)EItemType.Soldier:
                ManagerHelper.GetGameDataManager().AddPlayerSoldier(PlayerSoldier.Create(item.BackId, item.KeyId));
                break;
            case (int)EItemType.Skill:
                player.AddPlayerPropSkill(item.KeyId, item.Num);
                break;
            case (int)EItemType.Item:
                player.AddPlayerTypeItem(item.BackId, item.KeyId, item.Num);
                break;
            case (int)EItemType.EXP:
                player.AddPlayerExp(item.Num);
                break;
            case 13:
                ManagerHelper.GetGameDataManager().AddEquipmentData(EquipmentData.Create(item.BackId, item.KeyId));
                break;
            case 14:
                player.AddPlayerHornoPointCount(item.Num);
                break;
        }
    }

    /// <summary>
    /// Adds value to the soldier's bonus named by an equipment or family attribute key.
    /// </summary>
    public static void AddSoldierAttr(PlayerSoldier soldier, string key, float value)
    {
        switch (key)
        {
            case "Atk": soldier.AddAtk += value; break;
            case "HP": soldier.AddHP += value; break;
            case "AtkS": soldier.AddAtkSpeed += value; break;
            case "AtkDis": soldier.AddAtkDistance += value; break;
            case "AtkRange": soldier.AddAtkRange += value; break;
            case "WS": soldier.AddMoveSpeed += value; break;
            case "Crit": soldier.AddCrit += value; break;
            case "CritHurt": soldier.AddCritHurt += value; break;
            case "Dodge": soldier.AddDodge += value; break;
            case "Food": soldier.AddFoodChance += value; break;
            case "CD": soldier.AddCDChance += value; break;
        }
    }

    /// <summary>
    /// A base stat at a level and evolve step: each level above 1 and each evolve step adds a
    /// tenth of the base. Atk 30 at level 5, evolve 1 gives 30 * 1.5 = 45.
    /// </summary>
    public static int CalculateAtt(double baseValue, int evolve, int lv)
    {
        return (int)(baseValue * (1 + 0.1 * (lv - 1) + 0.1 * evolve));
    }

    #endregion

    #region Soldiers and battle

    /// <summary>
    /// The soldier after a star-up to nextBase: the id the server gave it (evoleResultId), the new
    /// row's star, level cap and stats, evolve back to 0; level, exp, team, lock and equipment
    /// carry over.
    /// </summary>
    public static PlayerSoldier GetEvolvedPlayerSoldier(SoldierBase nextBase, PlayerSoldier oldSoldier)
    {
        PlayerSoldier soldier = (PlayerSoldier)oldSoldier.Clone();
        soldier.id = PlayerDataManager.GetInstance().evoleResultId.Value;
        soldier.keyId = nextBase.Id;
        soldier.baseID = nextBase.BaseId;
        soldier.star = nextBase.Star;
        soldier.maxLv = nextBase.MaxLv;
        soldier.evolve = 0;
        soldier.openS = nextBase.Star == nextBase.MaxStar ? 1 : 0;
        soldier.CalculateAttAddition();
        soldier.CalculateSkillInfo();
        soldier.CalculateFamilyInfo();
        soldier.CalculateAddition();
        return soldier;
    }

    /// <summary>
    /// True when the team with this mark already holds a soldier of the row baseId.
    /// </summary>
    public static bool IsInTeam(int baseId, int mark)
    {
        List<PlayerSoldier> soldiers = PlayerDataManager.GetInstance().GetSoldiersInTeam();
        for (int i = 0; i < soldiers.Count; i++)
        {
            if (soldiers[i].mark == mark && soldiers[i].GetBaseData().Id == baseId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Leaves the battle mode the screens had set up.
    /// </summary>
    public static void ReSetBattle()
    {
        FightDataManager.Instance().SetBattle(NoneFight.Name);
    }

    /// <summary>
    /// The limited-time shop the server opened during a fight (CardShopMark) is announced once
    /// the player is back on the map.
    /// </summary>
    public static void CardShopOpen()
    {
        if (SceneShardData.GetInstance().GetInt("CardShopMark") == 1)
        {
            SceneShardData.GetInstance().SetInt("CardShopMark", 0);
            UIMessageBox.ShowInfoBox("限时商店已开启");
        }
    }

    #endregion
}
