/*
 * Sets up the battlefield's walls and towers when the scene starts, and drives Fight.RoleManager
 * every frame. The left wall always belongs to the friendly camp, with HP derived from the
 * player's city level. The right side gets the endless tower object in endless and boss fights;
 * otherwise it gets an enemy wall whose skin and HP come from FightInfo. The towers listed for
 * this battle ID are then instantiated as food towers or combat towers according to their model
 * type.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerManager : MonoBehaviour 
{
    public GameObject m_CityWall;
    public GameObject m_Tower;
	public GameObject m_FoodTower;
    public GameObject m_EndLessTower;

    void Start()
    {
        InitLeftWall();
        if (FightDataManager.Instance().CurrentBattle.InstanceName == EndLessFight.Name 
            || FightDataManager.Instance().CurrentBattle.InstanceName == BossFight.Name)
        {
            InitEndlessWall();
        }else
        {
            InitRightWall();
        }
        // Each entry's model Type picks the prefab: 0 gives a food tower, which also receives a
        // food value, and any other value gives a combat tower.
        List<TowerBase> towerBaseList= SQLiteDataManager.GetInstance().GetTowerBaseList(Fight.FightData.GetInstance().FightInfo.BattleId);
        for (int i = 0; i < towerBaseList.Count; ++i)
        {
            if(towerBaseList[i].GetModelData().Type == 0)
            {
                GameObject tower = GameObject.Instantiate(m_FoodTower) as GameObject;
                // Assigning transform.parent keeps the world position, so localPosition and
                // localScale are set afterwards to place the tower in this object's space.
                tower.transform.parent = this.transform;
                tower.transform.localPosition = new Vector3(towerBaseList[i].PosX,towerBaseList[i].PosY,0);
                tower.transform.localScale = Vector3.one;
                tower.GetComponent<Fight.FoodTower>().Init(towerBaseList[i].HP,towerBaseList[i].Atk,towerBaseList[i].Food, towerBaseList[i].GetModelData());
            }else
            {
                GameObject tower = GameObject.Instantiate(m_Tower) as GameObject;
                tower.transform.parent = this.transform;
                tower.transform.localPosition = new Vector3(towerBaseList[i].PosX,towerBaseList[i].PosY,0);
                tower.transform.localScale = Vector3.one;
                tower.GetComponent<Fight.Tower>().Init(towerBaseList[i].HP,towerBaseList[i].Atk,towerBaseList[i].GetModelData());
            }
        }
    }

    void Update()
    {
        // RoleManager's per-frame update is driven from here, so it runs only while this component
        // is enabled.
        Fight.RoleManager.Instance.Update();
    }

    void InitLeftWall()
    {
        Fight.RoleManager.Instance.CityWallL = GameObject.Instantiate(m_CityWall) as GameObject;
        Fight.RoleManager.Instance.CityWallL.transform.parent = this.transform;
        Fight.RoleManager.Instance.CityWallL.transform.localPosition = Fight.FightData.GetInstance().FightInfo.LeftPoint;
        Fight.RoleManager.Instance.CityWallL.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        Fight.RoleManager.Instance.CityWallL.SetActive(true);

        float addValueFood = 0.0f;
        int cityLv = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpCityLv;
        // HP is 1800 × n(n+1)/2 for city level n, with addValueFood fixed at 0; level 3 gives 1800
        // × 6 = 10800, and level 0 gives 0.
        float cityHp = 300.0f * 6.0f * (1 + cityLv) * cityLv * 0.5f * (1 + addValueFood);
        Fight.RoleManager.Instance.CityWallL.GetComponent<Fight.CityWall>().Init(Fight.Camp.Friend, (int)cityHp,"WallLeft1", 2100);
    }

    void InitRightWall()
    {
        string skin = Fight.FightData.GetInstance().FightInfo.CityWallSkin;

        Fight.RoleManager.Instance.CityWallR = GameObject.Instantiate(m_CityWall) as GameObject;
        Fight.RoleManager.Instance.CityWallR.transform.parent = this.transform;
        Fight.RoleManager.Instance.CityWallR.transform.localPosition = Fight.FightData.GetInstance().FightInfo.RightPoint;
        // The right wall's X scale is flipped only when its skin is the same "WallLeft1" art the
        // left wall uses, so that art faces the other way.
        if (skin == "WallLeft1")
        {
            Fight.RoleManager.Instance.CityWallR.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }else
        {
            Fight.RoleManager.Instance.CityWallR.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        Fight.RoleManager.Instance.CityWallR.SetActive(true);

        float hp = Fight.FightData.GetInstance().FightInfo.CityWalMaxHp;
        // The float HP from FightInfo is truncated to int.
        Fight.RoleManager.Instance.CityWallR.GetComponent<Fight.CityWall>().Init(Fight.Camp.Enemy, (int)hp,skin, 2100);
    }

    void InitEndlessWall()
    {
        // Endless and boss fights use this existing scene object at the right point instead of
        // spawning a right wall, so CityWallR is not assigned on that path.
        m_EndLessTower.SetActive(true);
        m_EndLessTower.transform.localPosition = Fight.FightData.GetInstance().FightInfo.RightPoint;
    }
}
