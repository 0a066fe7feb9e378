/*
 * Shows one soldier in a lobby slot: UpdateSoldier records the soldier, loads and places its
 * skeleton model under animParent, starts its idle animation, and sets the star, level, job and
 * background displays. A null soldier, or one with no base data, is recorded without any visual
 * change.
 */
using UnityEngine;

public class LobbySoldier : MonoBehaviour {

	public GameObject animParent;
	
	public UILabel levelLabel;		
	public StarLevelController m_starLevel;
	public UISprite m_JobSprite;
	public UISprite spBackground;
	
	private PlayerSoldier soldierData;
	private GameObject soldierObj;
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	public PlayerSoldier GetSoldierData(){
		return soldierData;
	}

	public void UpdateSoldier(PlayerSoldier pSoldier)
	{	
		soldierData = pSoldier;
		// The reference is stored before the null checks, so GetSoldierData returns null after
		// UpdateSoldier(null), while the earlier model stays on screen.
		if (pSoldier == null) {
				return;
		}

		if (pSoldier.GetBaseData () == null) {
				return;
		}
		
		SoldierModel modelData = pSoldier.GetModelData();
		
		// A new model is instantiated on every call and replaces the one an earlier call showed.
		GameObject prefab = ManagerHelper.GetResManager().LoadGameObject(modelData.Skl);
		GameObject obj = GameObject.Instantiate(prefab);
		if (soldierObj != null) Destroy(soldierObj);
		soldierObj = obj;
		if (animParent != null)
		{
			// Layer 5 is Unity's built-in UI layer. The model is reset to identity under the
			// parent so it sits on the slot's origin.
			obj.layer = 5;
			obj.transform.parent = animParent.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}
		// The idle clip name includes the grade; for example, grade 2 plays "stand1_2" in a loop.
		obj.GetComponent<SkeletonAnimation>().SetAnim("stand1_" + modelData.Grade.ToString(), true);	
        obj.GetComponent<ChangeLayer>().SetQueue(3100);
		
		UpdateSoldierStar( pSoldier.evolve);
		
		levelLabel.text = "Lv." + pSoldier.lv.ToString();

		if(m_JobSprite != null )
		{
			m_JobSprite.spriteName = "Fight_leixing" + modelData.Type;
		}
		

		// The background sprite name is built from the star value; for example, star 3 gives
		// "Lobby_level_di_3".
		spBackground.spriteName = "Lobby_level_di_" + pSoldier.star;
	}

	private void UpdateSoldierStar(int star)
	{
		m_starLevel.SetNoScaleLevel (star,true);
	}
}
