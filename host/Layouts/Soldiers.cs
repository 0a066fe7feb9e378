using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Team, soldier upgrade and evolve, soldier info, collection, treasures and technology.</summary>
        static readonly Layout Soldiers = new Layout
        {
            Panels = new object[]
            {
                "SoldierCompound", typeof(SoldierCompoundController),
                "SoldierEvolve", typeof(SoldierEvolveController),
                "Collection", typeof(TabController),
                "Team", new System.Type[0],
                "Upgrade", new System.Type[0],
                "Treasure", new System.Type[0],
            },
            Prefabs = new object[]
            {
                "SoldierCard", typeof(SoldierCard),
                "SoldierStarHelp", typeof(SoldierStarHelp),
                "SoldierLvHelp", typeof(SoldierLvHelp),
                "SellTipView", typeof(SoldierSellTip),
                "TeamSoldierInfoPanel", typeof(SoldierInfoView),
                "StarLevel", typeof(StarLevelController),
                "Element/Soldier_5001/Soldier_5001", typeof(ChangeLayer),
                "Element/Soldier_5002/Soldier_5002", typeof(ChangeLayer),
            },
            Buttons = new[]
            {
                "Shared/TeamSoldierInfoPanel", "sellButton", "OnSellButtonClick",
                "SoldierCompound/SellTipView", "ConfirmButton", "OnConfirmButtonClick",
                "Collection/CollectionPanel", "ReturnButton", "onReturnButtonClick",
            },
            Popups = new object[]
            {
                "SoldierEvolve/SoldierEvolvePanel", "Stuff1/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "Stuff2/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "Stuff3/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "Stuff4/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "Stuff5/Normal", typeof(StuffController),
            },
            Lists = new object[]
            {
                "SoldierEvolve/SoldierEvolvePanel", "m_soldierPreview", new[] { "Preview" },
                "SoldierEvolve/SoldierEvolvePanel", "m_evolveStuff", new[] { "Stuff1", "Stuff2", "Stuff3", "Stuff4", "Stuff5" },
                "SoldierEvolve/SoldierEvolvePanel", "m_panel", new[] { "StuffPanel", "MyStuffPanel" },
                "SoldierEvolve/SoldierEvolvePanel", "m_evolveSucPanel", new[] { "SucImage", "SucInfo" },
                "Collection/CollectionPanel", "m_ButtonList", new[] { "SoldierTab", "GroupTab", "MonsterTab" },
                "Collection/CollectionPanel", "m_NormalState", new[] { "SoldierTab/Normal", "GroupTab/Normal", "MonsterTab/Normal" },
                "Collection/CollectionPanel", "m_SelectState", new[] { "SoldierTab/Select", "GroupTab/Select", "MonsterTab/Select" },
                "Collection/CollectionPanel", "m_TabWindow", new[] { "Soldiers", "Groups", "Monsters" },
            },
            Build = () =>
            {
                foreach (string path in StarRows)
                {
                    FillStarRows(Resources.Load<GameObject>(path).transform);
                }
            },
        };

        /// <summary>Prefabs holding star widgets (StarLevelController), by the path the game loads.</summary>
        static readonly string[] StarRows = { "Shared/SoldierCard", "Shared/StarLevel", "SoldierEvolve/SoldierEvolvePanel", "FriendFight/FriendFightPanel" };

        /// <summary>Each star widget below t holds its eight star sprites, as the prefab saves them.</summary>
        static void FillStarRows(Transform t)
        {
            StarLevelController stars = t.GetComponent<StarLevelController>();
            if (stars != null && (stars.m_spriteList == null || stars.m_spriteList.Count == 0))
            {
                stars.m_spriteList = new List<UISprite>();
                for (int i = 1; i <= 8; i++)
                {
                    stars.m_spriteList.Add(t.Find("Star" + i).GetComponent<UISprite>());
                }
            }
            foreach (Transform child in t)
            {
                FillStarRows(child);
            }
        }
    }
}
