using UnityEngine;

public class DropSoldierIcon : MonoBehaviour {

    public UISprite headImage;
    public UISprite spBack;

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	
	}

    //model为Model数据
    public void UpdateSoldier(SoldierModel model, int star)
    {
        headImage.spriteName = PublicTools.GetSoldierHeadName(model.Skl,model.Grade);
        // The frame sprite name is built from the star count, e.g. star 3 gives
        // "Public_head_kuang_03".
        spBack.spriteName = "Public_head_kuang_0" + star;
    }
}
