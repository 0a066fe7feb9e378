/*
 * Builds a chapter map by instantiating the prefab named "Map_" plus the chapter number under a
 * parent, then prepares every level node under levelNodeRoot. Create calls InitMap with the
 * current progress value and the battle callback. FindLevelNode scans the same children by level
 * ID.
 */
using UnityEngine;

public class ChapterMap : MonoBehaviour 
{
    public int chapter;    
    public Transform levelNodeRoot;
    public GameObject cloudMask;

    public static ChapterMap Create(GameObject parent, int chapter, int dupNow, LevelNode.BattleDelegate battleCallback)
    {
        GameObject prefab = ManagerHelper.GetResManager().LoadGameObject("Map_" + chapter);
        GameObject chapterGo = PublicTools.NewGameObject(prefab, Vector3.zero, parent);
        ChapterMap chapterMap= chapterGo.GetComponent<ChapterMap>();
        chapterMap.InitMap(dupNow,battleCallback);
        return chapterMap;
    }
    
    public void InitMap(int dupNow, LevelNode.BattleDelegate battleCallback)
    {
        // Stays true until the first child whose levelID is at most dupNow, and is false for that
        // node and every node after it. Example: with dupNow 3 and children ordered from level 1
        // to 5, it turns false at level 1, so every node gets false.
        bool firstAvailableNode = true;
        for (int i = 0; i < levelNodeRoot.childCount; i++)
        {
            LevelNode node = levelNodeRoot.GetChild(i).GetComponent<LevelNode>();
            node.battleCallback = battleCallback;
            if (node.levelID <= dupNow && firstAvailableNode) 
                firstAvailableNode = false;
            node.InitLevelNode(node.levelID <= dupNow, firstAvailableNode);
        }
        // The cloud mask shows only when no child had a levelID at most dupNow.
        cloudMask.SetActive(firstAvailableNode);
    }

    public LevelNode FindLevelNode(int levelID)
    {
        LevelNode returnedLevelNode = null;
        for (int i = 0; i < levelNodeRoot.childCount; i++)
        {
            LevelNode node = levelNodeRoot.GetChild(i).GetComponent<LevelNode>();
            if (node.levelID == levelID)
            {
                returnedLevelNode = node;
                break;
            }
        }
        // Null when no child has that levelID; if IDs repeat, the first child in order wins.
        return returnedLevelNode;
    }
}
