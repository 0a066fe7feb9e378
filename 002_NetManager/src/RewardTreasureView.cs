/*
 * Shows a treasure fragment reward popup. Create places the prefab under the parent and fills it
 * from the fragment data for the given id: icon, name and stars. Confirming runs the optional
 * callback and destroys the popup.
 */
using UnityEngine;

public class RewardTreasureView : MonoBehaviour
{

    public UISprite icon;
    public UILabel name;
    public UIGrid starGrid;
    public ConfirmDelegate confimCallback;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
    }
    //创建函数
    public static RewardTreasureView Create(GameObject parent, int treasureID)
    {
		//获得lua名字
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("RewardTreasureView");
        GameObject obj = PublicTools.NewGameObject(prefab, Vector3.zero, parent);
        RewardTreasureView view = obj.GetComponent<RewardTreasureView>();
       
        view.UpdateInfo(treasureID);
        return view;


    }
    //确定按钮
    public void OnConfirmButtonClick()
    {
        if (confimCallback != null)
        {
            confimCallback();
        }
        Destroy(gameObject);


    }
    //更新icon以及name
    public void UpdateInfo(int treasureID)
    {
        // The fragment data is used without a null check, so the id must exist in the fragment
        // table.
        TreasureFragment treasureData =  SQLiteDataManager.GetInstance().GetTreasureFragmentData(treasureID);
        icon.spriteName = PublicTools.GetTreasureFragmentIcon(treasureData.Icon);
        name.text = treasureData.Name;
        UpdateStar(treasureData.Star);
    }
    //更新星星
    public void UpdateStar(int star)
    {
        for (int i = 0; i < starGrid.transform.childCount; i++)
        {
            // Shows the first star children and hides the rest: star 2 with five children shows
            // two.
            starGrid.transform.GetChild(i).gameObject.SetActive(i < star);
        }
        starGrid.Reposition();
    }

    public delegate void ConfirmDelegate();
}
