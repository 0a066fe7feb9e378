/*
 * Fills one row of the rank reward list. The row shows a rank range label and up to four reward
 * slots. setRewardShowValue writes the range, hiding the divider line and leaving the range
 * open-ended when the row is marked as the last one. It then hides each of the four slots and has
 * DataDealWithShow turn a slot back on when its entry holds an item. DataDealWithShow resets the
 * slot frame and turns on the child node that matches the item type: diamond, gold, soldier head
 * or material. Soldier and material entries look up their database records for icons and star
 * grades.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 排名奖励每一格信息
/// </summary>
public class BossRewardEveryInfo : MonoBehaviour
{
    /// <summary>
    /// 奖励内容显示
    /// </summary>
    public List<GameObject> NodeInfo;

    /// <summary>
    /// 显示内容
    /// </summary>
    public UILabel ValueText;

    /// <summary>
    /// 以此显示奖励信息
    /// </summary>
    /// <param name="reward"></param>
    /// <param name="index"></param>
    public void setRewardShowValue(BossReward reward, int index, int count)
    {
        // When index equals count the row is drawn as the last band, with an open range such as
        // "51~"; every other row shows both ends, for example "11~50".
        if (index == count)
        {
            transform.FindChild("Line").gameObject.SetActive(false);
            ValueText.text = reward.MinRank.ToString() + "~";
        }
        else
        {
            transform.FindChild("Line").gameObject.SetActive(true);
            ValueText.text = reward.MinRank.ToString() + "~" + reward.MaxRank.ToString();
        }

        // Exactly four slots are handled, so NodeInfo needs at least four entries and
        // reward.GetData must answer for indices 0 to 3. Each slot is hidden first, so an entry
        // whose ItemType is -1 stays blank.
        for (int j = 0; j < 4; j++)
        {
            NodeInfo[j].SetActive(false);
            DataDealWithShow(reward.GetData(j), j);
        }
    }

    private void DataDealWithShow(bossData bs, int index)
    {
        // An ItemType of -1 marks an empty reward entry.
        if (bs.ItemType != -1)
        {
            NodeInfo[index].SetActive(true);

            UISprite frame = NodeInfo[index].transform.FindChild("BackGround").GetComponent<UISprite>();

            // The frame is reset to the default sprite every time; only the soldier branch
            // replaces it with a star-based frame.
            frame.spriteName = "Instance_di1";

            //砖石
            if (bs.ItemType == 2)
            {
                Transform tran = NodeInfo[index].transform.FindChild("Diamond");
                tran.gameObject.SetActive(true);
                tran.FindChild("Num").GetComponent<UILabel>().text = bs.ItemNum.ToString();

            }

            //金币
            if (bs.ItemType == (int)EItemType.Gold)
            {
                Transform tran = NodeInfo[index].transform.FindChild("Gold");
                tran.gameObject.SetActive(true);
                tran.FindChild("Num").GetComponent<UILabel>().text = bs.ItemNum.ToString();
            }

            //武将          
            if (bs.ItemType == (int)EItemType.Soldier)
            {
                Transform tran = NodeInfo[index].transform.FindChild("Head");
                tran.gameObject.SetActive(true);
                SoldierBase soldierBase = SQLiteDataManager.GetInstance().GetSoldierData(bs.ItemId);
                UISprite headSprite = tran.FindChild("head").GetComponent<UISprite>();
                // The head sprite name is built from the soldier model's Skl and Grade, and the
                // frame sprite name ends with the soldier's Star, for example
                // "Instance_diyuanjiao_pinji_3".
                headSprite.spriteName = PublicTools.GetSoldierHeadAllName(soldierBase.GetModelData().Skl,soldierBase.GetModelData().Grade);                
                PublicTools.SpriteAdapt(headSprite, 90, 70, false);
                frame.spriteName = "Instance_diyuanjiao_pinji_" + soldierBase.Star;

            }

            //材料
            if (bs.ItemType == (int)EItemType.Item)
            {
                Transform tran = NodeInfo[index].transform.FindChild("Material");
                tran.gameObject.SetActive(true);
                ItemBase itemBase = ManagerHelper.GetDBDataManager().GetItemBase(bs.ItemId);
                tran.FindChild("MaterialValue").GetComponent<UISprite>().spriteName = "CL_" + itemBase.Icon;
                // For materials the count label is hidden, and the item's Star is shown through
                // the StarLevelController instead.
                tran.FindChild("Num").gameObject.SetActive(false);
                StarLevelController star=tran.FindChild("StarLevel").GetComponent<StarLevelController>();
                star.SetDisLevel(itemBase.Star, false);
                star.gameObject.SetActive(true);
            }
        }
    }
}
