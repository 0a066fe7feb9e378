using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Team, soldier upgrade and evolve (with the materials screen), soldier info, collection, treasures and technology.</summary>
        static readonly Layout Soldiers = new Layout
        {
            Panels = new object[]
            {
                "SoldierCompound", typeof(SoldierCompoundController),
                "SoldierEvolve", typeof(SoldierEvolveController),
                "Collection", typeof(TabController),
                "Team", typeof(LobbyController),
                "Upgrade", new System.Type[0],
                "Treasure", new System.Type[0],
                "AdvancedMaterial", new System.Type[0],
            },
            Prefabs = new object[]
            {
                "SoldierCard", typeof(SoldierCard),
                "SoldierStarHelp", typeof(SoldierStarHelp),
                "SoldierLvHelp", typeof(SoldierLvHelp),
                "SellTipView", typeof(SoldierSellTip),
                "TeamSoldierInfoPanel", typeof(SoldierInfoView),
                "StarLevel", typeof(StarLevelController),
                "StarLevelShort", typeof(StarLevelShortController),
                "SoldierCompound/CompoundEffect", typeof(SoldierCompoundEffect),
                "SoldierCompound/CompoundResult", typeof(CompoundResultView),
                "SoldierEvolve/CompoundEvolveEffect", typeof(SoldierCompoundEffect),
                "SoldierEvolve/CompoundEvolveResult", typeof(CompoundResultView),
                "SoldierEvolve/UpgradeStarPrefab", typeof(EvolveUpgradeInfo),
                "Element/Soldier_5001/Soldier_5001", typeof(ChangeLayer),
                "Element/Soldier_5002/Soldier_5002", typeof(ChangeLayer),
            },
            Buttons = new[]
            {
                "Shared/TeamSoldierInfoPanel", "sellButton", "OnSellButtonClick",
                "Shared/TeamSoldierInfoPanel", "upGradeButton", "OnUpgradeButtonClick",
                "Shared/TeamSoldierInfoPanel", "evolveButton", "OnEvolveButtonClick",
                "Shared/TeamSoldierInfoPanel", "CloseButton", "OnCloseButtonClick",
                "SoldierCompound/SellTipView", "ConfirmButton", "OnConfirmButtonClick",
                "SoldierCompound/SellTipView", "CancelButton", "OnCancelButtonClick",
                "Team/SellTipView", "ConfirmButton", "OnConfirmButtonClick",
                "Team/SellTipView", "CancelButton", "OnCancelButtonClick",
                "SoldierCompound/SoldierCompoundPanel", "upgradeButton", "OnUpgradeButtonClick",
                "SoldierCompound/SoldierCompoundPanel", "OneKeyButton", "AddAKeyFuc",
                "SoldierCompound/SoldierCompoundPanel", "ReturnButton", "OnReturnButtonClick",
                "SoldierCompound/CompoundResult", "CloseButton", "OnCloseButtonClick",
                "SoldierEvolve/SoldierEvolvePanel", "m_addBut", "OnClickAddBut",
                "SoldierEvolve/SoldierEvolvePanel", "m_OpenUpgrade/ConfirmButton", "OnClickConfirmBut",
                "SoldierEvolve/SoldierEvolvePanel", "m_OpenUpgrade/CloseButton", "OnClickCloseBut",
                "SoldierEvolve/SoldierEvolvePanel", "m_UpgradePanel/UpgradeButton", "OnEvolveButtonClick",
                "SoldierEvolve/SoldierEvolvePanel", "m_CanEvolve", "OnEvolveButtonClick",
                "SoldierEvolve/SoldierEvolvePanel", "m_CannotEvolve", "OnEvolveNoEnoughClick",
                "SoldierEvolve/SoldierEvolvePanel", "Preview/PreviewButton", "OnPreviewButtonClick",
                "SoldierEvolve/SoldierEvolvePanel", "ReturnButton", "OnReturnButtonClick",
                "SoldierEvolve/SoldierEvolvePanel", "m_viewMyStuffButton", "OnShowMyStuffButtonClick",
                "SoldierEvolve/UpgradeStarPrefab", "m_HeadIcon", "OnClickChose",
                "SoldierEvolve/CompoundEvolveResult", "CloseButton", "OnCloseButtonClick",
                "Collection/CollectionPanel", "ReturnButton", "onReturnButtonClick",
            },
            Parts = new object[]
            {
                "SoldierCompound/SoldierCompoundPanel", "Cursor", typeof(UISpriteCursor),
                "SoldierEvolve/SoldierEvolvePanel", "Preview", typeof(PreviewController),
                "SoldierEvolve/SoldierEvolvePanel", "m_anim", typeof(ActionManager),
                "SoldierEvolve/SoldierEvolvePanel", "m_imageAnim", typeof(ActionManager),
                "Collection/CollectionPanel", "Soldiers", typeof(SoldiersController),
                "Collection/CollectionPanel", "Soldiers/Heads", typeof(SoldierHeadsController),
                "Collection/CollectionPanel", "Groups", typeof(SoldierGroupController),
                "Collection/CollectionPanel", "Monsters", typeof(MonstersController),
                // What the materials screen's Lua panel looks up: its gold, list and return, a row's name, count and sale.
                "AdvancedMaterial/AdvancedMaterialPanel", "Gold", typeof(UILabel),
                "AdvancedMaterial/AdvancedMaterialPanel", "Grid", typeof(UIGrid),
                "AdvancedMaterial/AdvancedMaterialPanel", "ReturnButton", null,
                "AdvancedMaterial/MaterialData", "Name", typeof(UILabel),
                "AdvancedMaterial/MaterialData", "Num", typeof(UILabel),
                "AdvancedMaterial/MaterialData", "SellButton", null,
            },
            Popups = new object[]
            {
                "SoldierCompound/SoldierCompoundPanel", "m_Upgrade", null,
                "SoldierCompound/SoldierCompoundPanel", "m_UpgradeLeft", null,
                "SoldierCompound/SoldierCompoundPanel", "m_ShengJie", null,
                "SoldierCompound/SoldierCompoundPanel", "m_ShengJieLeft", null,
                "SoldierCompound/CompoundEffect", "starEffect", null,
                "SoldierCompound/CompoundEffect", "image", null,
                "SoldierEvolve/CompoundEvolveEffect", "starEffect", null,
                "SoldierEvolve/CompoundEvolveEffect", "image", null,
                "SoldierEvolve/SoldierEvolvePanel", "Stuff1/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "Stuff2/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "Stuff3/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "Stuff4/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "Stuff5/Normal", typeof(StuffController),
                "SoldierEvolve/SoldierEvolvePanel", "m_OpenUpgrade", null,
                "SoldierEvolve/SoldierEvolvePanel", "m_UpgradeHeadButton", null,
                "SoldierEvolve/SoldierEvolvePanel", "m_anim", null,
                "SoldierEvolve/SoldierEvolvePanel", "m_imageAnim", null,
                "SoldierEvolve/SoldierEvolvePanel", "SucPanel", null,
                "SoldierEvolve/SoldierEvolvePanel", "m_SkillInfo", null,
                "Team/TeamPanel", "m_ReCharge", typeof(RechargeShowController),
            },
            Lists = new object[]
            {
                "SoldierEvolve/SoldierEvolvePanel", "m_soldierPreview", new[] { "Preview" },
                "SoldierEvolve/SoldierEvolvePanel", "m_evolveStuff", new[] { "Stuff1", "Stuff2", "Stuff3", "Stuff4", "Stuff5" },
                "SoldierEvolve/SoldierEvolvePanel", "m_panel", new[] { "StuffPanel", "SucPanel" },
                "SoldierEvolve/SoldierEvolvePanel", "m_evolveSucPanel", new[] { "SucPanel/SucImage", "SucPanel/SucInfo" },
                "Collection/CollectionPanel", "m_ButtonList", new[] { "SoldierTab", "GroupTab", "MonsterTab" },
                "Collection/CollectionPanel", "m_NormalState", new[] { "SoldierTab/Normal", "GroupTab/Normal", "MonsterTab/Normal" },
                "Collection/CollectionPanel", "m_SelectState", new[] { "SoldierTab/Select", "GroupTab/Select", "MonsterTab/Select" },
                "Collection/CollectionPanel", "m_TabWindow", new[] { "Soldiers", "Groups", "Monsters" },
            },
            Build = () =>
            {
                BuildSoldierScreens();
                BuildCollection();
                BuildTeam();
                // The info popup's star row: five stars, the most it shows before its star tag.
                UIGrid infoStars = Resources.Load<GameObject>("Shared/TeamSoldierInfoPanel").GetComponent<SoldierInfoView>().starGrid;
                for (int star = 1; star <= 5; star++)
                {
                    infoStars.transform.Find("Star" + star).gameObject.AddComponent<UISprite>().spriteName = "Public_stars_01";
                }
                foreach (string path in StarRows)
                {
                    FillStarRows(Resources.Load<GameObject>(path).transform);
                }
            },
        };

        /// <summary>Prefabs holding star widgets (StarLevelController), by the path the game loads.</summary>
        static readonly string[] StarRows = { "Shared/SoldierCard", "Shared/StarLevel", "SoldierEvolve/SoldierEvolvePanel", "FriendFight/FriendFightPanel", "Collection/CollectionPanel", "SoldierEvolve/UpgradeStarPrefab", "LotteryResult/ResultItem_Equip" };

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

        /// <summary>The components T on the children names of parent, made as the asset holds them.</summary>
        static List<T> Cells<T>(Transform parent, params string[] names) where T : Component
        {
            List<T> cells = new List<T>();
            foreach (string name in names)
            {
                cells.Add(parent.Find(name).gameObject.AddComponent<T>());
            }
            return cells;
        }

        /// <summary>
        /// The upgrade screen's three feed slots and its sort buttons (one a sort key); the evolve
        /// screen's list of star-up material (its grid in its scroll view, in the list's window), the
        /// preview's image and button (the preview's part came after the buttons), each material
        /// slot's info (its name, count and sources) outside the panel it hides, hidden until the
        /// slot is tapped; the main panel (m_panel[0], which the success panel replaces) holds the
        /// material slots and the two modes' panels: the evolve's costs, heads and buttons, and the
        /// star-up's add button, chosen duplicate's head and cost. The success heads, the empty
        /// list's note, the animation's image and the skill info sit in their own popups.
        /// </summary>
        static void BuildSoldierScreens()
        {
            SoldierCompoundController compound = Resources.Load<GameObject>("SoldierCompound/SoldierCompoundPanel").GetComponent<SoldierCompoundController>();
            compound.resouceSoldiers = Cells<ResourceSoldier>(compound.transform, "Slot0", "Slot1", "Slot2");
            // The feed slots and the cards take a dropped soldier: a release looks for their tag.
            Resources.Load<GameObject>("Shared/SoldierCard").tag = "RoleObject";
            for (int i = 0; i < 3; i++)
            {
                compound.resouceSoldiers[i].m_Index = i;
                compound.resouceSoldiers[i].gameObject.tag = "RoleObject";
            }
            foreach (SoldierSortBase key in System.Enum.GetValues(typeof(SoldierSortBase)))
            {
                compound.sortBtnsNode.transform.Find(key + "Sort").gameObject.AddComponent<SoldierSortButton>().sortBase = key;
            }

            SoldierEvolveController evolve = Resources.Load<GameObject>("SoldierEvolve/SoldierEvolvePanel").GetComponent<SoldierEvolveController>();
            evolve.m_UpgradeStarScrollView.transform.parent = evolve.m_OpenUpgrade.transform;
            evolve.m_Grid.transform.parent = evolve.m_UpgradeStarScrollView.transform;
            evolve.m_Grid.name = "Grid";
            PreviewController preview = evolve.m_soldierPreview[0].GetComponent<PreviewController>();
            preview.m_image.name = "Image";
            preview.transform.Find("PreviewButton").GetComponent<UIButtonMessage>().target = preview.gameObject;
            foreach (Transform slot in evolve.m_evolveStuff)
            {
                StuffController stuff = slot.Find("Normal").GetComponent<StuffController>();
                // The close button's delegate reaches the slot, hidden with the main panel.
                stuff.m_InfoPanel.transform.Find("CloseButton").gameObject.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(stuff, "OnCloseButtonClick"));
                foreach (Component part in new Component[] { stuff.m_NameLabel, stuff.m_CountLabel, stuff.m_FromSource })
                {
                    part.transform.parent = stuff.m_InfoPanel.transform;
                }
                stuff.m_InfoPanel.transform.parent = evolve.transform;
                stuff.m_InfoPanel.SetActive(false);
            }
            Under(evolve.m_panel[0], evolve.m_EvolvePanel, evolve.m_UpgradePanel);
            Under(evolve.m_panel[0], evolve.m_evolveStuff.ToArray());
            Under(evolve.m_EvolvePanel, evolve.m_CanEvolve, evolve.m_CannotEvolve, evolve.m_LeftBackGround, evolve.m_RightBackGround, evolve.m_LeftHeadIcon, evolve.m_RightHeadIcon, evolve.m_EvolveShowCost, evolve.m_EvolveDisCost, evolve.m_EvolveLeftLevel, evolve.m_EvolveRightLevel);
            Under(evolve.m_UpgradePanel, evolve.m_addBut, evolve.m_UpgradeHeadButton, evolve.m_UpgradeNeedGold, evolve.m_UpgradeBack, evolve.m_UpgradeIcon, evolve.m_evolveBeforeStar, evolve.m_evolveAfterStar, evolve.m_evolveBeforeLevel, evolve.m_evolveAfterLevel);
            Under(evolve.m_UpgradeHeadButton, evolve.m_HeadIcon, evolve.m_HeadBack, evolve.m_UpgradeSoldierStar);
            Under(evolve.m_panel[1], evolve.m_SucLeftBackGround, evolve.m_SucRightBackGround, evolve.m_SucLeftHeadIcon, evolve.m_SucRightHeadIcon);
            Under(evolve.m_OpenUpgrade, evolve.m_descValue);
            Under(evolve.m_imageAnim, evolve.m_soldierImageInAnim);
            Under(evolve.m_SkillInfo, evolve.m_Close, evolve.m_SkIcon, evolve.m_SkName, evolve.m_SkDesc, evolve.m_SkBottomTwo);
        }

        /// <summary>Puts the parts (objects or components) under the section they belong to, as the asset nests them.</summary>
        static void Under(GameObject section, params object[] parts)
        {
            foreach (object part in parts)
            {
                (part is GameObject ? ((GameObject)part).transform : ((Component)part).transform).parent = section.transform;
            }
        }

        /// <summary>
        /// The Team screen's root reuses LobbyController: the lobby's widgets that it reads are held
        /// in one hidden container, so they show nothing and take no tap.
        /// </summary>
        static void BuildTeam()
        {
            LobbyController lobby = Resources.Load<GameObject>("Team/TeamPanel").GetComponent<LobbyController>();
            Transform hidden = lobby.transform.Find("LobbyWidgets");
            foreach (FieldInfo field in typeof(LobbyController).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Component widget = field.GetValue(lobby) as Component;
                GameObject part = widget != null ? widget.gameObject : field.GetValue(lobby) as GameObject;
                if (part != null) part.transform.parent = hidden;
            }
            hidden.gameObject.SetActive(false);
        }

        /// <summary>
        /// The collection's pages: the soldier strip (ten cells) over its group heads (eight), the
        /// soldier groups (two a page) and the monsters (two a page); the monster tab is the one a
        /// friend's collection turns off.
        /// </summary>
        static void BuildCollection()
        {
            TabController tabs = Resources.Load<GameObject>("Collection/CollectionPanel").GetComponent<TabController>();
            Object.DestroyImmediate(tabs.m_MonsterCollect);
            tabs.m_MonsterCollect = tabs.m_ButtonList[2];

            SoldiersController soldiers = tabs.m_TabWindow[0].GetComponent<SoldiersController>();
            soldiers.m_SoldierObj = Strip<CollectionSoldier>(soldiers.m_ScrollView, ref soldiers.m_WrapContent, "Cell0", "Cell1", "Cell2", "Cell3", "Cell4", "Cell5", "Cell6", "Cell7", "Cell8", "Cell9");
            foreach (CollectionSoldier cell in soldiers.m_SoldierObj)
            {
                cell.m_SelectFrames = Cells<UISprite>(cell.transform, "Frame1", "Frame2", "Frame3", "Frame4");
            }
            SoldierHeadsController heads = soldiers.transform.Find("Heads").GetComponent<SoldierHeadsController>();
            heads.m_SoldierHeadList = Strip<CollectionSoldierHead>(heads.m_ScrollView, ref heads.m_WrapContent, "Head0", "Head1", "Head2", "Head3", "Head4", "Head5", "Head6", "Head7");

            SoldierGroupController groups = tabs.m_TabWindow[1].GetComponent<SoldierGroupController>();
            groups.m_CollectGroupList = Cells<CollectionGroup>(groups.transform, "Group0", "Group1");
            foreach (CollectionGroup group in groups.m_CollectGroupList)
            {
                group.m_MemberHeads = Cells<UISprite>(group.transform, "Member1", "Member2", "Member3", "Member4", "Member5");
            }
            MonstersController monsters = tabs.m_TabWindow[2].GetComponent<MonstersController>();
            monsters.m_MonsterList = Cells<CollectionMonster>(monsters.transform, "Monster0", "Monster1");
        }

        /// <summary>
        /// A horizontal strip: the scroll view over a wrap of the cells names, each carrying T. The
        /// wrap is a plain object (it grows no scroll view of its own when the wrap looks for one).
        /// </summary>
        static List<T> Strip<T>(UIScrollView view, ref UIWrapContent wrap, params string[] names) where T : Component
        {
            view.movement = UIScrollView.Movement.Horizontal;
            Object.DestroyImmediate(wrap.gameObject);
            GameObject plain = new GameObject("m_WrapContent");
            plain.transform.parent = view.transform;
            wrap = plain.AddComponent<UIWrapContent>();
            List<T> cells = Cells<T>(view.transform, names);
            foreach (T cell in cells)
            {
                cell.transform.parent = plain.transform;
            }
            return cells;
        }
    }
}
