/*
 * Builds fund level-reward rows. The static CreateLevelReward clones the Activity/LevelReward
 * prefab under a grid and binds one FundReward to it; the Unity callbacks do nothing.
 */
using UnityEngine;

public class ActivityController : MonoBehaviour {

    public ActivityController()
    {

    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public static LevelReward CreateLevelReward(GameObject grid, FundReward fundReward)
    {
        GameObject go = NGUITools.AddChild(grid, LuaFramework.Util.LoadModulePrefab("Activity", "LevelReward"));
        // The reward is bound right after instantiation, before the row's Start runs and reads it
        // to fill its labels.
        go.GetComponent<LevelReward>().SetFundReward(fundReward);
        return go.GetComponent<LevelReward>();
    }
}
