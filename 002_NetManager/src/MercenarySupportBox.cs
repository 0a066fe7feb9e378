/*
 * Shows one hireable mercenary as a selectable support card with level, head, name and gold cost.
 * Create instantiates the prefab under a parent and fills it through UpdateInfo. OnClick toggles
 * the selection; when selecting, it checks the player's gold against the cost before telling
 * supportSelectCallback, and no gold is taken here. UpdateSupportCompleteNode shows the remaining
 * wait when surplusTime is above zero.
 */
using UnityEngine;
using System;

public class MercenarySupportBox : MonoBehaviour 
{
	public UISprite background;
    public UISprite light;
    public UITexture headImage;
    public UILabel levelLabel;
    public UILabel nameLabel;
    public UILabel costLabel;
    public UISprite selectTag;
    public UISprite selectTagBg;
    public GameObject completeNode;
    public UILabel surplusHour;
    public UILabel surplusMin;

    private bool selectState;
    private SupportPlayer supportPlayerData;


    public Action<MercenarySupportBox> supportSelectCallback = null;

    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public static MercenarySupportBox Create(GameObject parent, SupportPlayer player)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("MercenarySelectBox");
        GameObject go = PublicTools.NewGameObject(prefab, UnityEngine.Vector3.zero, parent);
        // Matches the parent's layer, as the friend card does.
        go.layer = parent.layer;
        MercenarySupportBox nScript = go.GetComponent<MercenarySupportBox>();
        nScript.UpdateInfo(player);
        return nScript;
    }

    public void OnClick()
    {
        // A failed gold check shows a warning and takes the selection back before the callback.
        SetSelectState(!selectState);

        // The gold check only compares; this class does not subtract the cost. Deselecting skips
        // both the check and the callback.
        int cot = supportPlayerData.cost;
        if (selectState)
        {
            int curMoney = ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold;
            // Example: 80 gold against a cost of 100 gives -20, so the card is unselected again
            // and the warning shows.
            if (curMoney - cot < 0)
            {
                SetSelectState(false);
                UIMessageBox.ShowInfoBox("@warn_money_gold");
                return;
            }
        }
        if (selectState && supportSelectCallback != null)
        {
            supportSelectCallback(this);
        }
    }

    public SupportPlayer GetSupportPlayer()
    {
        return supportPlayerData;
    }

    public bool GetSelectState()
    {
        return selectState;
    }

    public void SetSelectState(bool state)
    {
        selectState = state;
        UpdateSelectStateShow();
    }

    public void UpdateInfo(SupportPlayer supportPlayer)
    {
        supportPlayerData = supportPlayer;

        levelLabel.text = "Lv." + supportPlayer.level.ToString();
        headImage.mainTexture = PublicTools.GetPlayerHeadImage(supportPlayer.headImage);
        nameLabel.text = supportPlayer.nickName;
        costLabel.text = supportPlayer.cost.ToString();

        UpdateSupportCompleteNode(supportPlayer.surplusTime);

        UpdateSelectStateShow();
    }

    void UpdateSelectStateShow()
    {
        selectTag.gameObject.SetActive(selectState);
        light.gameObject.SetActive(selectState);
        if (selectState){
            Color nameColor = new Color(193f / 255f, 124f / 255f, 49f / 255f);
            nameLabel.color = nameColor;
            selectTagBg.spriteName = "Instance_round_02";
            background.spriteName = "Instance_diban_2";
            costLabel.effectColor = nameColor;
        }
        else{
            Color nameColor = new Color(26f/255, 72f/255, 116f/255);
            nameLabel.color = nameColor;
            selectTagBg.spriteName = "Instance_round_01";
            background.spriteName = "Instance_diban_1";
            costLabel.effectColor = nameColor;
        }
    }

    void UpdateSupportCompleteNode(int surplusTime)
    {
        // surplusTime is split as minutes: 135 shows 2 hours and 15 minutes. Zero or less hides
        // the node. Unlike the friend card, the collider stays enabled.
        if (surplusTime > 0){
            completeNode.SetActive(true);
            surplusHour.text = (surplusTime / 60).ToString();
            surplusMin.text = (surplusTime % 60).ToString();
        }
        else{
            completeNode.SetActive(false);
        }
    }
}
