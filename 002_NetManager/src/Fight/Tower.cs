using UnityEngine;

namespace Fight
{
    /// <summary>An attack tower of the player's side, from a TowerBase row: it strikes as its model says.</summary>
    public class Tower : Role
    {
        public SoldierModel Model;

        public void Init(double hp, double atk, SoldierModel model)
        {
            Init(Camp.Friend, RoleType.Tower, (float)hp, (float)atk, 0, model.AtkS, model.AtkD);
            Model = model;
            Animate2DController.SetTower(gameObject, model.Skl);
        }
    }
}
