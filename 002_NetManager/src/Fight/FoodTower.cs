using UnityEngine;

namespace Fight
{
    /// <summary>A food tower: while it stands it gives the player Food a second, up to the food cap.</summary>
    public class FoodTower : Tower
    {
        public int Food;

        public void Init(double hp, double atk, int food, SoldierModel model)
        {
            Init(hp, atk, model);
            Food = food;
        }

        protected override void Update()
        {
            base.Update();
            LocalPlayer player = LocalPlayer.Instance;
            if (HP > 0 && !RoleManager.Instance.m_IsOver)
            {
                player.Food = Mathf.Min(player.Food + Food * Time.deltaTime, player.MaxFood);
            }
        }
    }
}
