using UnityEngine;

namespace Fight
{
    /// <summary>An attack tower of the field, from a TowerBase row.</summary>
    public class Tower : MonoBehaviour
    {
        public float HP;
        public float MaxHP;
        public float Atk;
        public SoldierModel Model;

        public void Init(double hp, double atk, SoldierModel model)
        {
            HP = (float)hp;
            MaxHP = (float)hp;
            Atk = (float)atk;
            Model = model;
            Animate2DController.SetTower(gameObject, model.Skl);
        }
    }
}
