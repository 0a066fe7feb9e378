/*
 * Shows one soldier portrait on the settlement grid. Create places the prefab under the parent on
 * its layer and fills it through UpdateSoldier. The portrait is always drawn. The exp gain is
 * shown only in normal or special fights, with nonzero exp and a soldier below max level. A
 * level-up effect follows when the gain is larger than the soldier's current exp.
 */
using UnityEngine;
using Spine;

public class SettleSoldier : MonoBehaviour
{

    public UISprite image;
    public UILabel expLabel;
    public SkeletonAnimation levelUpAnim;

    public float m_LimitWidth;
    public float m_LimitHeight;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static SettleSoldier Create(GameObject parent, PlayerSoldier soldier, int exp)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("SettleSoldier");
        GameObject obj = PublicTools.NewGameObject(prefab, Vector3.zero, parent);
        obj.layer = parent.layer;
        SettleSoldier settleSoldier = obj.GetComponent<SettleSoldier>();
        settleSoldier.UpdateSoldier(soldier, exp);
        return settleSoldier;
    }

    public void UpdateSoldier(PlayerSoldier soldier, int exp)
    {
        if (soldier == null)
        {
            return;
        }
        image.spriteName =  PublicTools.GetSoldierHeadAllName(soldier.GetModelData().Skl, soldier.GetModelData().Grade);
        image.MakePixelPerfect();
        // Scaled to 0.8 after MakePixelPerfect, which would otherwise set the sprite's native
        // size.
        image.transform.localScale = new Vector3(0.8f , 0.8f, 1.0f);
		Battle battle = FightDataManager.Instance().CurrentBattle;
		if(battle != null)
		{
			if(battle.InstanceName == NormalFight.Name || battle.InstanceName == SpecialFight.Name)
			{
				if (exp != 0 && soldier.lv != soldier.maxLv) {
					transform.FindChild("ExpNode").gameObject.SetActive(true);
					expLabel.text = "+" + exp;
					// A current exp smaller than the gain counts as a level crossed. With a gain
					// of 40 and curExp 15, 15 - 40 < 0 shows the effect.
					if ((soldier.curExp - exp) < 0) {
					    transform.FindChild("ParTicle").gameObject.SetActive(true);
					    // Places the animation at the top of the portrait, using the sprite's
					    // height.
					    levelUpAnim.transform.localPosition = new Vector3(0, image.height, 0);
					    // Invoked by name after one second, so ShowLevelUpAnim must keep this
					    // name.
					    Invoke("ShowLevelUpAnim", 1f);
					}
				}
			}
			
		}

    }

    private void ShowLevelUpAnim()
    {
        levelUpAnim.SetAnim("figureupgrade2", false);
        transform.GetComponent<UIPlaySound>().Play();
    }
}
