/*
 * Shows the scrolling chapter maps, each placed 1136 units to the right of the previous one, with
 * about three chapters loaded at a time. InitMaps loads the current stage's chapter and its
 * neighbors, marks that stage and scrolls to it. UnlockLevel plays the unlock effect on a stage
 * and springs the view to it. OnDragFinished loads the next or previous chapter when the view
 * settles on an edge chapter and drops the farthest one. battleCallback must be set before maps
 * are created, because each new ChapterMap receives it.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

    private const int cacheCount = 3;           // 缓存3章地图
    public UIScrollView mapView;                // 关卡地图显示
    private GameObject dupNowTag;               // 当前关卡标识
    private int copiesMax = -1;
	public LevelNode.BattleDelegate battleCallback;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        mapView.onDragFinished = OnDragFinished;
        // copiesMax is read once, here in Awake, and is used as the highest chapter number.
        copiesMax = SQLiteDataManager.GetInstance().GetMiscellData(23).Value;
    }

    public void InitMaps()
    {
        int dupNow = ManagerHelper.GetGameDataManager().GetPlayerInfo().DupNow;
        int barrierSum = SQLiteDataManager.GetInstance().GetMiscellData(24).Value;
        // The current stage is capped at the value of misc entry 24.
        if(dupNow > barrierSum)
        {
            dupNow = barrierSum;
        }
        CopiesDB copiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(dupNow);
        int chapter = copiesData.DupChap;
        // Loads chapters chapter-1, chapter and chapter+1, skipping any below 1 or above
        // copiesMax. Example: chapter 1 with copiesMax 5 loads chapters 1 and 2.
        for(int i = 0; i < cacheCount; i++)
        {
            int chapterID = chapter - 1 + i;
            if(chapterID <= 0) continue;
            if(chapterID > copiesMax) continue;
            AddMap(chapterID);
        }

        // This relies on the current stage's chapter being among the maps just loaded.
        LevelNode dupNowNode = FindLevelNode(dupNow);       // dupNow为当前解锁关卡里面的最大关卡
        SetDupNowTag(dupNowNode);       // 设置标记点

        // 矫正初始地图的位置
        Vector3 pos = mapView.transform.localPosition + mapView.transform.InverseTransformPoint(dupNowNode.transform.position);           //计算关卡位置
        // The x position is clamped on the first and last chapter so the view stays within the map
        // strip. Example: with copiesMax 5, the limit is 4544.
        if (chapter == 1 && pos.x <0)
        {
            pos.x = 0;
        }
        else if (chapter == copiesMax && pos.x > 1136 *(copiesMax - 1))
        {
            pos.x = 1136 * (copiesMax - 1);  
        }
        pos = new Vector3(pos.x, 0);
        // The content moves left by pos and the clip offset moves by the same amount, so the
        // visible window follows it.
        mapView.transform.localPosition = -pos;
        mapView.GetComponent<UIPanel>().clipOffset = pos;
    }

    private void SetDupNowTag(LevelNode dupNowNode)
    {
        if (dupNowTag == null)
        {
            dupNowTag = PublicTools.NewGameObject(GetLuaBehaviour.LuaInstance.GetGameObject("DupNowTag"), Vector3.zero, dupNowNode.gameObject);
        }
        else
        {
            dupNowTag.transform.parent = dupNowNode.transform;
            dupNowTag.transform.localPosition = Vector3.zero;
        }
        // The tag is hidden first and shown again, with its boss style updated, only on stages
        // that are not track or gold.
        dupNowTag.SetActive(false);
        CopiesDB copiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(dupNowNode.levelID);
        if (copiesData.CopiesType == CopiesType.TRACK || copiesData.CopiesType == CopiesType.GOLD)
        {
            dupNowTag.SetActive(false);
        }
        else
        {
            dupNowTag.SetActive(true);
            dupNowTag.GetComponent<DupNowTag>().UpdateLevelTag(dupNowNode.isBossLevel);
        }
    }

    private ChapterMap AddMap(int chapter)
    {
        ChapterMap map = FindMap(chapter);
        if(map == null)
        {
            int dupNow = ManagerHelper.GetGameDataManager().GetPlayerInfo().DupNow;
            map = ChapterMap.Create(mapView.gameObject, chapter, dupNow, battleCallback);
            // Example: chapter 3 is placed at x = 2272.
            map.transform.localPosition = new Vector3(1136 * (chapter - 1), 0);
        }
        return map;
    }

    private ChapterMap FindMap(int chapter)
    {
        for(int i = 0; i < mapView.transform.childCount; i++)
        {
            ChapterMap map = mapView.transform.GetChild(i).GetComponent<ChapterMap>();
            // Searches only the loaded children, so it returns null for a chapter that isn't
            // loaded.
            if (map.chapter == chapter) return map;
        }
        return null;
    }

    private LevelNode FindLevelNode(int levelID)
    {
        CopiesDB copiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(levelID);
        return FindMap(copiesData.DupChap).FindLevelNode(levelID);
    }

    public void UnlockLevel(int levelID)
    {
        CopiesDB copiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(levelID);
        // Each lookup returns quietly on null, so a stage in an unloaded chapter gets no animation
        // or scroll.
        if (copiesData == null) return;
        ChapterMap map = FindMap(copiesData.DupChap);
        if (map == null) return;
        LevelNode node = map.FindLevelNode(levelID);
        if (node == null) return;
        SetDupNowTag(node);
        map.cloudMask.SetActive(false);
        LevelUnlockAnim.Create(node.gameObject).GetComponent<LevelUnlockAnim>().Play(node.isBossLevel);
        node.UnlockLevelNode();
        Vector3 pos = mapView.transform.InverseTransformPoint(node.transform.position);
        // Clamps x to the range 0 to 1136 * (copiesMax - 1) before springing the view to -pos.
        if (pos.x < 0)
        {
            pos.x = 0;
        }
        if (pos.x > 1136 * (copiesMax - 1))
        {
            pos.x = 1136 * (copiesMax - 1);
        }
        pos = new Vector3(pos.x, 0);
        SpringPanel.Begin(mapView.gameObject, -pos, 13).strength = 4.0f;
    }

    private void OnDragFinished()
    {
        // Finds the loaded chapter closest to the view's position, together with the lowest and
        // highest chapters loaded.
        ChapterMap chapterNow = mapView.transform.GetChild(0).GetComponent<ChapterMap>();
        ChapterMap chapterMax = chapterNow;
        ChapterMap chapterMin = chapterNow;
        for(int i = 0; i < mapView.transform.childCount; i++)
        {
            ChapterMap chapter = mapView.transform.GetChild(i).GetComponent<ChapterMap>();
            float nowDis = Mathf.Abs(mapView.transform.localPosition.x + chapterNow.transform.localPosition.x);
            float disObj = Mathf.Abs(mapView.transform.localPosition.x + chapter.transform.localPosition.x);

            if(disObj < nowDis)
            {
                chapterNow = chapter;
            }
            if(chapterMin.chapter > chapter.chapter)
            {
                chapterMin = chapter;
            }
            if(chapterMax.chapter < chapter.chapter)
            {
                chapterMax = chapter;
            }
        }
        // When the view settles on the highest loaded chapter and a next chapter exists, the
        // lowest one is dropped if the cache is full, and the next is added. Example: with 2, 3
        // and 4 loaded and the view on 4, chapter 2 goes and chapter 5 comes in.
        if(chapterMax.chapter == chapterNow.chapter)
        {
            int check = chapterMax.chapter + 1;
            if(check <= copiesMax)
            {
                if(mapView.transform.childCount >= cacheCount)
                {
                    Destroy(chapterMin.gameObject);
                }
                AddMap(check);
            }
        }
        // The same rule applies toward lower chapters: the highest one is dropped and chapter min
        // - 1 is added, when that chapter is above 0.
        if (chapterMin.chapter == chapterNow.chapter)
        {
            int check = chapterMin.chapter - 1;
            if (check > 0)
            {
                if (mapView.transform.childCount >= cacheCount)
                {
                    Destroy(chapterMax.gameObject);
                }
                AddMap(check);
            }
        }
    }
}
